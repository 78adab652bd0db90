/*
 * Shows one stage button in the limited-stage selection. Set reads the player's clear state for
 * the stage to choose the cleared or not-cleared look, plays the path animation for a newly
 * unlocked stage, and loads the stage's campaign table. OnClick_Select opens the limited-stage
 * popup for cleared or unlocked stages only.
 */
using UnityEngine;
using MyData.Data;
using Revolt3;

namespace UISystem.LimitStageSelect
{
	public class uStageItem : MonoBehaviour
    {
        [SerializeField]
        protected UISystem.ChapterSelect.uPathItem pathItem_;
        [SerializeField]
        protected GameObject objClear_;
        [SerializeField]
        protected GameObject objNotClear_;

        protected RV3_LimitGroupTable GroupTable_;
        protected int GroupSlot_;
        protected RV3_CampaignModeTable Table_;

        /// <summary>
        /// Set true only by SetUnlockBtn; it lets a stage drawn as not cleared still be selected.
        /// </summary>
        protected bool unlockStage_;

        public virtual void Set(RV3_LimitGroupTable _GroupTable, int _GroupSlot, int _TableID)
        {
            GroupTable_ = _GroupTable;
            GroupSlot_ = _GroupSlot;
            
            int clearState = GameManager.Instance.UserData.GetCampaignClearState(_TableID);

            //미플레이
            if (clearState == -1)
            {
                SetClearBtn(false);
            }
            //언락
            else if (clearState == 0)
            {
                SetUnlockBtn();
            }
            //클리어
            else
            {
                SetClearBtn(true);
            }

            // Loaded after the buttons are set. Subclasses read Table_ after calling base.Set.
            Table_ = DataManager.GetRV3_CampaignModeTable(_TableID);
        }

        void SetUnlockBtn()
        {
            unlockStage_ = true;
            
            SetClearBtn(false);

            if (pathItem_ != null)
            {
                pathItem_.PathPlay();            
            }
        }

        void SetClearBtn(bool _clear)
        {
            objClear_.SetActive(_clear);
            objNotClear_.SetActive(!_clear);
        }
        
        public void OnClick_Select()
        {
            // A stage drawn as not cleared is selectable only if it was unlocked.
            if(objNotClear_.activeSelf && !unlockStage_)
                return;
            
            uLimit_Main.LimitValue val = new uLimit_Main.LimitValue(GroupTable_, GroupSlot_, Table_);
            UIManager.Instance.OpenSubUI(eSubUI.SU_POPUP_LIMIT_MAIN, val);
        }
	}
}
