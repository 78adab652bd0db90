using System.Collections;
using MyData.Data;
using UISystem.DailyReward;
using UnityEngine;

namespace UISystem
{
    /*
     * 출석 보상 팝업
     */
    /// <summary>
    /// Attendance calendar shown on the first lobby entry of the day. The server has already
    /// granted today's reward; this shows which one, and closing hands on to the next start popup.
    /// </summary>
    public class uPopupDailyReward : SubUIBase
    {
        public class Value : UIValueBase
        {
            /// <summary>
            /// RV3_AttendanceTable ID of today's reward.
            /// </summary>
            public int key_;
            public DelegateDefault next_;

            public Value(int _key, DelegateDefault _next)
            {
                key_ = _key;
                next_ = _next;
            }
        }

        [SerializeField]
        private UIPanel panelScroll_;
        [SerializeField]
        private UIGrid grid_;
        [SerializeField]
        private GameObject objPrefab_;

        [SerializeField]
        private UISprite iconToday_;
        [SerializeField]
        private UILabel labTodayValue_;

        private Value myValue_;

        public override eSubUI GetUIType() { return eSubUI.SU_POPUP_DAILYREWARD; }

        public override IEnumerator OnOpen(UIValueBase _value)
        {
            myValue_ = (Value)_value;

            panelScroll_.depth = GetComponentInParent<UIPanel>().depth + 1;

            RV3_AttendanceTable[] tables = DataManager.GetRV3_AttendanceTables();
            for (int i = 0; i < tables.Length; i++)
            {
                Transform trans = Instantiate(objPrefab_).transform;
                trans.parent = grid_.transform;
                trans.localScale = Values.vector3One_;
                trans.gameObject.SetActive(true);

                trans.GetComponent<uDailyRewardItem>().Set(tables[i], myValue_.key_);

                if (tables[i].ID == myValue_.key_)
                {
                    iconToday_.spriteName = tables[i].RewardIcon;
                    iconToday_.MakePixelPerfect();
                    labTodayValue_.text = ((int)tables[i].RewardValue).ToString("#,0");
                }
            }
            // Rows sit in the grid's cells in table order, one per day.
            grid_.Reposition();

            return base.OnOpen(_value);
        }

        public void OnClick_OK()
        {
            OnBtnClose();
        }

        public override void OnBtnClose()
        {
            // The next start popup runs once this one has closed.
            UIManager.Instance.CloseSubUI(myValue_.next_, 1);
        }
    }
}
