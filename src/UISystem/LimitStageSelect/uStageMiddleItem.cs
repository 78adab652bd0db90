/*
 * Extends the stage button with a reward preview. After the base sets the clear state, it picks
 * the first-clear or retry reward and builds the preview in a coroutine. A car piece gets a car
 * icon loaded from a bundle and a tappable info button; any other material gets a sprite and name.
 */
using UnityEngine;
using System.Collections;
using MyData.Data;
using Revolt3;
using Revolt3.Car;

namespace UISystem.LimitStageSelect
{
	public class uStageMiddleItem : uStageItem
    {
        [SerializeField]
        Btn_NGUIEvent btn_;
        [SerializeField]
        GameObject objItemInfo_;
        [SerializeField]
        UISprite iconBox_;
        [SerializeField]
        UISprite iconReward_;
        [SerializeField]
        UILabel labRewardName_;
        [SerializeField]
        MyUITexture texCarIcon_;

        CarTableData carTable_;
        public override void Set(RV3_LimitGroupTable _GroupTable, int _GroupSlot, int _TableID)
        {
            base.Set(_GroupTable, _GroupSlot, _TableID);

            RV3_ItemTable rewardTable;

            // A cleared stage previews its retry reward; otherwise it previews the first-clear
            // reward.
            if (objClear_.activeSelf)
            {
                rewardTable = DataManager.GetRV3_ItemTable(Table_.ClearRewardRetryIcon1);
            }
            else
            {
                rewardTable = DataManager.GetRV3_ItemTable(Table_.ClearRewardFirstIcon1);
            }

            // A missing reward hides the preview and starts no coroutine.
            if (rewardTable == null)
            {
                objItemInfo_.SetActive(false);
                return;
            }

            GameManager.Instance.StartCoroutine(CorSetRewardItem(rewardTable));
        }

        IEnumerator CorSetRewardItem(RV3_ItemTable _rewardItem)
        {
            // Cleared first, so OnClick_Icon ignores taps until a car piece reward has been
            // resolved, and ignores them for good for any other reward.
            carTable_ = null;

            yield return new WaitForEndOfFrame();

            if (_rewardItem.MaterialType == eMaterialType.Piece)
            {
                if (btn_ != null)
                {
                    btn_.Enable();
                }

                iconReward_.cachedGameObject.SetActive(false);
                texCarIcon_.cachedGameObject.SetActive(true);

                carTable_ = GameManager.Instance.UserData.GetCarTable(_rewardItem.CarConnect);
                // The background tint is looked up by the car's grade.
                iconBox_.color = Values.CarGradeBgColor[carTable_.BodyTable.CarGrade];

                yield return new WaitForEndOfFrame();

                // The texture is hidden before loading; the load callback shows it again, and the
                // loop below waits for that.
                texCarIcon_.cachedGameObject.SetActive(false);

                BundleMgr.Ins.LoadCarIcon(texCarIcon_, carTable_.BodyTable.CarBodyIcon, delegate() {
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
                iconBox_.color = Values.white_;

                yield return new WaitForEndOfFrame();

                iconReward_.spriteName = _rewardItem.MaterialIcon;
                labRewardName_.text = GameManager.GetString(_rewardItem.MaterialName);
            }

            // The preview panel appears only after a further half second.
            yield return new WaitForSeconds(0.5f);

            objItemInfo_.SetActive(true);
        }

        public void OnClick_Icon()
        {
            if (carTable_ == null)
                return;

            UIManager.Instance.OpenSubUI(eSubUI.SU_POPUP_CARGO_INFO, new uPopupCargo_Info.Value(carTable_));
        }
	}
}
