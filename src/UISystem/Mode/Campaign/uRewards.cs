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
            // Slot i of this array fills items_[i], so items_ needs at least three entries.
            int[] items = new int[3];
            if (_retry) {
                items[0] = _table.ClearRewardRetryIcon1;
                items[1] = _table.ClearRewardRetryIcon2;
                items[2] = _table.ClearRewardRetryIcon3;
            }
            else {
                items[0] = _table.ClearRewardFirstIcon1;
                items[1] = _table.ClearRewardFirstIcon2;
                items[2] = _table.ClearRewardFirstIcon3;
            }

            for (int i = 0; i < items.Length; i++) {
                // Zero or a negative id means a coin reward; a positive id missing from the item
                // table leaves that slot unchanged.
                if (items[i] > 0) {
                    var item = DataManager.GetRV3_ItemTable(items[i]);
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
