/*
 * Tutorial stage button that opens the campaign popup for its stage with no lock or cleared
 * checks, passing true where the other stage buttons pass false.
 */
using Revolt3;
using UnityEngine;

namespace UISystem.ChapterSelect
{
    public class uStageTutorialItem : uStageItem
    {
        public override void OnOpenCampaignMode()
        {
            uPopupMode_Campaign.CampaignModeValue l_value = new uPopupMode_Campaign.CampaignModeValue(chapterNum_, stageNum_, true);
            UIManager.Instance.OpenSubUI(eSubUI.SU_POPUP_MODE_CAMPAIGN, l_value);
        }
    }
}
