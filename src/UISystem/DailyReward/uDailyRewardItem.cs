using UnityEngine;
using Revolt3;
using MyData.Data;

namespace UISystem.DailyReward
{
    /// <summary>
    /// One day of the attendance calendar: the reward, the VIP level that doubles it, and whether it
    /// was received before today, is today's, or is still to come.
    /// </summary>
    public class uDailyRewardItem : MonoBehaviour
    {
        [SerializeField]
        private UILabel labDay_;
        [SerializeField]
        private UISprite iconReward_;
        [SerializeField]
        private UILabel labValue_;
        [SerializeField]
        private GameObject objVipDouble_;
        [SerializeField]
        private UILabel labVip_;
        [SerializeField]
        private GameObject objReceived_;
        [SerializeField]
        private GameObject objToday_;

        /// <summary>
        /// Days are the table IDs; _todayKey is the ID granted today, so lower IDs are received.
        /// </summary>
        public void Set(RV3_AttendanceTable _table, int _todayKey)
        {
            labDay_.text = _table.ID.ToString();

            iconReward_.spriteName = _table.RewardIcon;
            iconReward_.MakePixelPerfect();
            labValue_.text = ((int)_table.RewardValue).ToString("#,0");

            // A VIPDoubleLevel of 0 means the day's reward is never doubled.
            if (_table.VIPDoubleLevel > 0)
            {
                objVipDouble_.SetActive(true);
                labVip_.text = string.Format(Constants.STR.VipLv, _table.VIPDoubleLevel);
            }
            else
            {
                objVipDouble_.SetActive(false);
            }

            objReceived_.SetActive(_table.ID < _todayKey);
            objToday_.SetActive(_table.ID == _todayKey);
        }
    }
}
