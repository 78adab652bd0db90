/*
 * Draws one stage button of a chapter card as locked, unlocked or cleared, by comparing its
 * chapter and stage with the player's progress. When used, it opens the campaign popup for that
 * stage. Stage 10 shows the stage's boss icon, while other stages also tint their path sprites.
 * The state's integer value picks which icon object is active and, for non-boss stages, which
 * color the buttons take, so those arrays follow the enum's order.
 */
using UnityEngine;
using Revolt3;
using MyData.Data;

namespace UISystem
{
    public class uStageBtn : MonoBehaviour
    {
        [SerializeField]
        Btn_Base[] btns_;
        [SerializeField]
        UITexture[] charIcons_;
        [SerializeField]
        GameObject[] iconObj_;
        [SerializeField]
        Color[] iconColors_;
        [SerializeField]
        UISprite[] paths_;

        /// <summary>
        /// Set by SetBtn and read by OnOpenCampaignMode, so SetBtn must run first.
        /// </summary>
        private int chapterNum_ = -1;
        private int stageNum_ = -1;

        private eStageBtnState state_;

        /// <summary>
        /// Created on first use and then reused, with only chapter and stage updated.
        /// </summary>
        uPopupMode_Campaign.CampaignModeValue uiValue_;

        public void SetBtn(int _chapterNum, int _stageNum)
        {
            chapterNum_ = _chapterNum;
            stageNum_ = _stageNum;

            int currentChapterNum = GameManager.Instance.UserData.ProgressChapterNum;
            int currentStageNum = GameManager.Instance.UserData.ProgressStageNum;

            // A cleared campaign is treated as progress at chapter 10, stage 10.
            if(GameManager.Instance.IsCampaignClear)
            {
                currentChapterNum = 10;
                currentStageNum = 10;
            }

            state_ = eStageBtnState.SBS_LOCKED;

            // A later chapter stays locked, except its first stage right after the previous
            // chapter's stage 10. For example, progress at 2/10 unlocks chapter 3, stage 1.
            if(currentChapterNum < _chapterNum)
            {
                state_ = eStageBtnState.SBS_LOCKED;

                if(currentChapterNum + 1 == _chapterNum && currentStageNum == 10 && _stageNum == 1)
                {
                    state_ = eStageBtnState.SBS_UNLOCK;
                }
            }
            else if(currentChapterNum > _chapterNum)
            {
                state_ = eStageBtnState.SBS_CLEAR;
            }
            else if(currentChapterNum == _chapterNum)
            {
                // In the progress chapter with progress stage 4: stages 1 to 4 are cleared, stage
                // 5 is unlocked, and stage 6 onward is locked.
                if(stageNum_ > currentStageNum + 1)
                {
                    state_ = eStageBtnState.SBS_LOCKED;
                }
                else if(stageNum_ == currentStageNum + 1)
                {
                    state_ = eStageBtnState.SBS_UNLOCK;
                }
                else if(stageNum_ < currentStageNum + 1)
                {
                    state_ = eStageBtnState.SBS_CLEAR;
                }
            }

            if(stageNum_ != 10)
            {
                // Paths take iconColors_[0] when locked and iconColors_[1] otherwise.
                for(int i = 0; i < paths_.Length; ++i)
                {
                    if(state_ == eStageBtnState.SBS_LOCKED)
                    {
                        paths_[i].color = iconColors_[0];
                    }
                    else
                    {
                        paths_[i].color = iconColors_[1];
                    }
                }
                
                for(int i = 0; i < iconObj_.Length; ++i)
                {
                    // btns_ runs parallel to iconObj_, and iconColors_ is indexed by state, so it
                    // needs an entry for each state value.
                    btns_[i].SetCurColor(iconColors_[(int)state_]);
                    iconObj_[i].SetActive(i == (int)state_);    
                    
                    if(state_ == eStageBtnState.SBS_LOCKED) btns_[i].Disable();
                    else btns_[i].Enable();
                }
            }
            else if(stageNum_ == 10)
            {
                // Loads this stage's boss image and puts it on every character icon; Release
                // clears them again.
                RV3_CampaignModeTable campaignData = DataManager.GetRV3_CampaignModeTable(Values.MakeCampaignModeIndex(_chapterNum, _stageNum));

                Texture tx = ResourceManager.Instance.LoadCharIcon(campaignData.BossImage);

                for(int i = 0; i < charIcons_.Length; ++i)
                {
                    charIcons_[i].mainTexture = tx;
                }

                for(int i = 0; i < iconObj_.Length; ++i)
                {
                    iconObj_[i].SetActive(i == (int)state_);

                    if(state_ == eStageBtnState.SBS_LOCKED) btns_[i].Disable();
                    else btns_[i].Enable();
                }
            }
        }

        public void Release()
        {
            for(int i = 0; i < charIcons_.Length; ++i)
            {
                charIcons_[i].mainTexture = null;
            }
        }

        /// <summary>
        /// Opens the campaign popup for the stage given to the last SetBtn.
        /// </summary>
        public void OnOpenCampaignMode()
        {
            if(uiValue_ == null)
            {
                uiValue_ = new uPopupMode_Campaign.CampaignModeValue(chapterNum_, stageNum_, false);
            }
            else
            {
                uiValue_.chapterID_ = chapterNum_;
                uiValue_.stageNum_ = stageNum_;
            }
            
            UIManager.Instance.OpenSubUI(eSubUI.SU_POPUP_MODE_CAMPAIGN, uiValue_);
        }
    }
}
