/*
 * Middle-boss stage button. After the base sets the stage state, it tints the clear ring by track
 * type and, for offroad, swaps the not-clear ring sprite. It then previews a reward: the retry
 * reward when the stage is cleared and the first-clear reward otherwise. A coroutine on
 * GameManager builds the preview over several frames. Car piece rewards show the car icon on a
 * grade-colored box and enable the button that opens the car info popup. Other rewards show the
 * item sprite and name, and the info panel appears after 0.5 s.
 */
using MyData.Data;
using Revolt3;
using System.Collections;
using UnityEngine;

namespace UISystem.ChapterSelect
{
    public class uStageMiddleBossItem : uStageItem
    {
        [SerializeField]
        private Btn_NGUIEvent btn_;
        [SerializeField]
        private GameObject objItemInfo_;
        [SerializeField]
        protected UISprite sprRing_Clear_;
        [SerializeField]
        protected UISprite sprRing_NotClear_;
        [SerializeField]
        private UISprite iconBox_;
        [SerializeField]
        private UISprite iconReward_;
        [SerializeField]
        private UILabel labRewardName_;
        [SerializeField]
        private MyUITexture texCarIcon_;

        private Revolt3.Car.CarTableData carTable_;

        protected Color ColorRingOffRoad = new Color(0.8666667f, 0.63529414f, 0.023529412f);

        public override void SetBtn(int _chapterNum, int _stageNum)
        {
            // Makes the base SetBtn skip the normal-stage icon names.
            isNormalStage_ = false;

            base.SetBtn(_chapterNum, _stageNum);

            RV3_CampaignModeTable l_table = DataManager.GetRV3_CampaignModeTable(Values.MakeCampaignModeIndex(chapterNum_, stageNum_));
            RV3_TrackTable l_TrackTable = DataManager.GetRV3_TrackTable(l_table.TrackIDSpeed);

            switch (l_TrackTable.TrackType)
            {
                case eTrackType.Onroad:
                    sprRing_Clear_.color = new Color(0.33f, 0.82f, 0.08f);
                    break;
                case eTrackType.Offroad:
                    sprRing_Clear_.color = ColorRingOffRoad;
                    sprRing_NotClear_.spriteName = "img_boss-off_ring-01";
                    sprRing_NotClear_.MakePixelPerfect();
                    break;
            }

            RV3_CampaignModeTable _data = DataManager.GetRV3_CampaignModeTable(Values.MakeCampaignModeIndex(_chapterNum, _stageNum));
            RV3_ItemTable _rewardItem;
            // The base call has already set sprClear_ active for cleared stages, so this check
            // must follow it.
            if (sprClear_.cachedGameObject.activeSelf) // Clear !.
            {
                _rewardItem = DataManager.GetRV3_ItemTable(_data.ClearRewardRetryIcon1);
            }
            else // First Clear !.
            {
                _rewardItem = DataManager.GetRV3_ItemTable(_data.ClearRewardFirstIcon1);
            }

            // With no reward item the info panel is hidden and no coroutine runs.
            if (_rewardItem == null)
            {
                objItemInfo_.SetActive(false);
                return;
            }

            GameManager.Instance.StartCoroutine(CorSetRewardItem(_rewardItem));
        }

        IEnumerator CorSetRewardItem(RV3_ItemTable _rewardItem)
        {
            // Reset first so OnClick_Icon does nothing for rewards that are not car pieces.
            carTable_ = null;
            yield return new WaitForEndOfFrame();

            if (_rewardItem.MaterialType == eMaterialType.Piece) // 자동차 조각일 때 조각에 연계된 자동차 테이블을 찾는다.
            {                
                if (btn_ != null)
                {
                    btn_.Enable();
                }

                iconReward_.cachedGameObject.SetActive(false);
                texCarIcon_.cachedGameObject.SetActive(true);
                // CarConnect links the piece item to the car it builds.
                carTable_ = GameManager.Instance.UserData.GetCarTable(_rewardItem.CarConnect);
                iconBox_.color = Values.CarGradeBgColor[carTable_.BodyTable.CarGrade];
                yield return new WaitForEndOfFrame();

                // The icon stays hidden until the loader's callback re-activates it. The loop
                // below waits frame by frame for that.
                texCarIcon_.cachedGameObject.SetActive(false);
                BundleMgr.Ins.LoadCarIcon(texCarIcon_, carTable_.BodyTable.CarBodyIcon, delegate
                {
                    texCarIcon_.cachedGameObject.SetActive(true);
                }, true);

                while (!texCarIcon_.cachedGameObject.activeSelf)
                {
                    yield return new WaitForEndOfFrame();
                }
            }
            else
            {
                if (btn_ != null)
                {
                    btn_.Disable();
                }
                iconReward_.cachedGameObject.SetActive(true);
                texCarIcon_.cachedGameObject.SetActive(false);
                // Non-car rewards use a white box instead of a grade color.
                iconBox_.color = Values.white_;
                yield return new WaitForEndOfFrame();

                iconReward_.spriteName = _rewardItem.MaterialIcon;
                labRewardName_.text = GameManager.GetString(_rewardItem.MaterialName);
            }

            // The info panel appears 0.5 s after its contents are set.
            yield return new WaitForSeconds(0.5f);
            objItemInfo_.SetActive(true);
        }

        public void OnClick_Icon()
        {
            // Only a piece reward sets carTable_.
            if (carTable_ == null) { return; }

            UIManager.Instance.OpenSubUI(eSubUI.SU_POPUP_CARGO_INFO, new uPopupCargo_Info.Value(carTable_));
        }

        public override void OnOpenCampaignMode()
        {
            // Unlike the base, there is no IsCampaignEnter shortcut and no cleared message: a
            // cleared stage opens the popup again.
            if (sprNotClear_.cachedGameObject.activeSelf)
            {
                if (unlockStage_ == false) // 잠금해제 안됨.
                {
                    return;
                }
            }

            uPopupMode_Campaign.CampaignModeValue l_value = new uPopupMode_Campaign.CampaignModeValue(chapterNum_, stageNum_, false);
            UIManager.Instance.OpenSubUI(eSubUI.SU_POPUP_MODE_CAMPAIGN, l_value);
        }
    }
}
