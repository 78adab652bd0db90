/*
 * Campaign stage button. SetBtn stores the chapter and stage, picks icons by track type for normal
 * stages, and compares the stage with the player's progress. It then shows the stage as cleared,
 * unlocked or locked, and plays the path animation only for an unlocked stage. OnOpenCampaignMode
 * reads the resulting sprite and unlock state to decide between the campaign popup, nothing, or a
 * cleared message. Subclasses clear isNormalStage_ before calling the base SetBtn.
 */
using MyData.Data;
using Revolt3;
using UnityEngine;

namespace UISystem.ChapterSelect
{
    public class uStageItem : MonoBehaviour
    {
        [SerializeField]
        protected uPathItem pathItem_;

        [SerializeField]
        protected UISprite sprClear_; // Clear 버튼.
        [SerializeField]
        protected UISprite sprNotClear_;    // ?(NotClear) 버튼.

        protected int chapterNum_;
        protected int stageNum_;

        protected bool unlockStage_;
        /// <summary>
        /// Subclasses set this to false before calling base.SetBtn so the sprite names below are
        /// skipped.
        /// </summary>
        protected bool isNormalStage_ = true;

        public virtual void SetBtn(int _chapterNum, int _stageNum)
        {
            chapterNum_ = _chapterNum;
            stageNum_ = _stageNum;

            if (isNormalStage_)
            {
                RV3_CampaignModeTable l_table = DataManager.GetRV3_CampaignModeTable(Values.MakeCampaignModeIndex(chapterNum_, stageNum_));
                RV3_TrackTable l_TrackTable = DataManager.GetRV3_TrackTable(l_table.TrackIDSpeed);

                switch (l_TrackTable.TrackType)
                {
                    case eTrackType.Onroad:
                        sprClear_.spriteName = "icon_stage-n_off";
                        sprClear_.MakePixelPerfect();
                        sprNotClear_.spriteName = "icon_stage-n_on";
                        sprNotClear_.MakePixelPerfect();
                        break;
                    case eTrackType.Offroad:
                        sprClear_.spriteName = "icon_stage-off_off";
                        sprClear_.MakePixelPerfect();
                        sprNotClear_.spriteName = "icon_stage-off_on";
                        sprNotClear_.MakePixelPerfect();
                        break;
                }
            }

            int progressChapter = GameManager.Instance.UserData.ProgressChapterNum;
            int progressStage = GameManager.Instance.UserData.ProgressStageNum;
            // Once the campaign is cleared, progress counts as the last stage of the last chapter,
            // so those stages compare as cleared.
            if (GameManager.Instance.IsCampaignClear)
            {
                progressChapter = Constants.GlobalWeight_INT.CampaignChapterCount;
                progressStage = Constants.GlobalWeight_INT.StageCount;
            }

            // Every stage of an earlier chapter is shown as cleared.
            if (progressChapter > _chapterNum)
            {
                SetClearBtn(true);
            }
            else if (progressChapter == _chapterNum)
            {
                // Example with progress stage 3: stages 1 to 3 are cleared, stage 4 is unlocked
                // and stage 5 and above are locked.
                if (_stageNum > (progressStage + 1))
                {
                    SetClearBtn(false);
                    SetLockBtn();
                }
                else if (_stageNum == (progressStage + 1))
                {
                    SetClearBtn(false);
                    SetUnlockBtn();
                }
                else if (_stageNum < (progressStage + 1))
                {
                    SetClearBtn(true);
                }
            }
            else
            {  
                // For a later chapter, only two stages unlock. One is stage 1 of the chapter right
                // after the progress chapter, once the progress stage equals StageCount. The other
                // is stage 1 of chapter 1. Example: chapter 2 finished at StageCount unlocks
                // chapter 3 stage 1.
                if (((progressStage == Constants.GlobalWeight_INT.StageCount) // 스테이지 밸런스가 8개일 경우 다음 챕터 잠금해제.
                    && (_stageNum == 1) && (_chapterNum - progressChapter == 1))
                    || ((_stageNum == 1) && (_chapterNum == 1)))
                {
                    SetClearBtn(false);
                    SetUnlockBtn();
                }
                else
                {
                    SetClearBtn(false);
                    SetLockBtn();
                }
            }
        }

        private void SetUnlockBtn()
        {
            unlockStage_ = true;

            if (pathItem_ != null)
            {
                pathItem_.PathPlay();
            }
        }

        private void SetClearBtn(bool _clear)
        {
            // Exactly one of the two sprites is active, and OnOpenCampaignMode and subclasses read
            // that state.
            sprClear_.cachedGameObject.SetActive(_clear);
            sprNotClear_.cachedGameObject.SetActive(!_clear);
        }

        private void SetLockBtn()
        {
            unlockStage_ = false;

            if (pathItem_ != null)
            {
                pathItem_.PathStop();
            }
        }

        public virtual void OnOpenCampaignMode()
        {
            // While IsCampaignEnter is set, the popup opens for any stage without the lock or
            // cleared checks.
            if (GameManager.Instance.IsCampaignEnter)
            {
                uPopupMode_Campaign.CampaignModeValue l_value = new uPopupMode_Campaign.CampaignModeValue(chapterNum_, stageNum_, false);
                UIManager.Instance.OpenSubUI(eSubUI.SU_POPUP_MODE_CAMPAIGN, l_value);
                return;
            }

            // An uncleared stage opens only when it is unlocked; a cleared stage shows the cleared
            // message instead.
            if (sprNotClear_.cachedGameObject.activeSelf)
            {
                if (unlockStage_ == false) // 잠금해제 안됨.
                {
                    return;
                }

                uPopupMode_Campaign.CampaignModeValue l_value = new uPopupMode_Campaign.CampaignModeValue(chapterNum_, stageNum_, false);
                UIManager.Instance.OpenSubUI(eSubUI.SU_POPUP_MODE_CAMPAIGN, l_value);
            }
            else
            {
                uMsgBox_Ok.Value l_value = new uMsgBox_Ok.Value(Constants.STR.ClearedMsg_Title, Constants.STR.ClearedMsg_Msg, null);
                UIManager.Instance.OpenSubUI(eSubUI.SU_MSGBOX_OK, l_value);
            }
        }
    }
}
