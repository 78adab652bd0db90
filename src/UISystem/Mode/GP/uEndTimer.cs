/*
 * Starts the season and today countdown timers for the daily or weekly grand prix. Either timer
 * may be unassigned and is then skipped, and any other mode sets nothing.
 */
using MyData.Data;

using Revolt3;
using Revolt3.Library;
using Revolt3.Mode;
using Revolt3.UI;

using UnityEngine;

namespace UISystem.Mode.GP
{
    public class uEndTimer : MonoBehaviour
    {
        [SerializeField]
        private Revolt3.UI.uTimer SeasonEndTime_;
        [SerializeField]
        private Revolt3.UI.uTimer TodayEndTime_;

        public void Set(eGPType _mode)
        {
            if (_mode == eGPType.DGP) {
                if (SeasonEndTime_ != null) {
                    SeasonEndTime_.SetEndTime(Singleton<GPMgr>.Instance.IGPInfo_.SeasonEndTime);
                }
                if (TodayEndTime_ != null) {
                    TodayEndTime_.SetEndTime(Singleton<GPMgr>.Instance.IGPInfo_.ToDayEndTime);
                }
            }
            else if (_mode == eGPType.WGP) {
                if (SeasonEndTime_ != null) {
                    // The weekly info gives seconds remaining, so they are added to
                    // Time.realtimeSinceStartup to form an end time. The daily branch passes its
                    // stored end times unchanged.
                    SeasonEndTime_.SetEndTime(Time.realtimeSinceStartup + Singleton<GPMgr>.Instance.WGPInfo_.GetSecUntilSeasonsEnd());
                }
                if (TodayEndTime_ != null) {
                    TodayEndTime_.SetEndTime(Time.realtimeSinceStartup + Singleton<GPMgr>.Instance.WGPInfo_.GetSecUntilTodaysEnd());
                }
            }
        }

    }

}
