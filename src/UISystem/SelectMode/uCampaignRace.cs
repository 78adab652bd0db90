/*
 * Shows the player's campaign progress. On click it logs the campaign entry event and opens
 * chapter selection. Init runs from Start.
 */
using UnityEngine;
using Revolt3;
using static Revolt3.Constants;
using Revolt3.User;

namespace UISystem.SelectMode
{
    public class uCampaignRace : MonoBehaviour
    {
        [SerializeField] private UILabel labTitle_;

        [SerializeField] private UILabel labChapterStage_;

        private Data userData_;

        void Start()
        {
            Init();
        }

        public void Init()
        {
            userData_ = GameManager.Instance.UserData;

            // The localized template receives the chapter number as argument 0 and the stage
            // number as argument 1.
            labChapterStage_.text = string.Format(GameManager.GetString(STR.CampaignModeDesc), userData_.ProgressChapterNum.ToString(), userData_.ProgressStageNum.ToString());
        }

        public void OnClick_Mode()
        {
            AnalyticsManager.Instance.SendCampain(Ananlytics.PM_Entry_CampaignMode);
            UIManager.Instance.OpenSubUI(eSubUI.SU_POPUP_CHAPTER_SELECT);
        }
    }
}
