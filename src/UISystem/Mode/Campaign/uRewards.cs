/*
 * Fills three reward slots for a campaign stage from either its first-clear reward icons or its
 * retry reward icons.
 */
using UnityEngine;

namespace UISystem.Mode.Campaign
{
    using MyData.Data;
    public class uRewards : MonoBehaviour
    {
        [SerializeField]
        private uRewardItem[] items_ = new uRewardItem[3];


        public void Set(RV3_CampaignModeTable _table, bool _retry)
        {
            int[] itemIds = new int[3];
            if (_retry) {
                itemIds[0] = _table.ClearRewardRetryIcon1;
                itemIds[1] = _table.ClearRewardRetryIcon2;
                itemIds[2] = _table.ClearRewardRetryIcon3;
            }
            else {
                itemIds[0] = _table.ClearRewardFirstIcon1;
                itemIds[1] = _table.ClearRewardFirstIcon2;
                itemIds[2] = _table.ClearRewardFirstIcon3;
            }

            for (int i = 0; i < itemIds.Length; i++) {
                // A positive ID is an item table row, and zero or below shows a coin. An ID with
                // no table row leaves that slot as it was. The loop runs three times, so items_
                // needs at least three entries.
                if (itemIds[i] > 0) {
                    var item = DataManager.GetRV3_ItemTable(itemIds[i]);
                    if (item != null) {
                        items_[i].SetItem(item);
                    }
                }
                else { // coin
                    items_[i].SetCoin();
                }
            }
        }


        public void OnClick_Rewards()
        {

        }
    }
}
