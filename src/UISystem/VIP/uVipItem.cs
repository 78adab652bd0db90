/*
 * One VIP level entry: Set stores its index, which the picker reads back when this item is
 * centered, shows the level title text and passes the level on to its child set.
 */
using MyData.Data;
using Revolt3;
using UnityEngine;

namespace UISystem.VIP
{
    public class uVipItem : MonoBehaviour
    {
        [SerializeField]
        private UILabel labVipLv_;

        [SerializeField]
        private uVipSet vipSet_;

        public int index_;

        public void Set(int _index, RV3_VIPTable _table)
        {
            this.index_ = _index;
            this.labVipLv_.text = GameManager.GetString(_table.VIPGuideTitle);
            this.vipSet_.Set(_table.VIPLevel);
        }
    }
}
