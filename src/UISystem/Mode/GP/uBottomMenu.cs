/*
 * Shows the player's position today and best lap time for a grand prix. It reads the daily info
 * for DGP and the weekly info for any other type.
 */
using MyData.Data;

using Revolt3;
using Revolt3.Library;
using Revolt3.Mode;


using UnityEngine;

namespace UISystem.Mode.GP
{
    public class uBottomMenu : MonoBehaviour
    {
        [SerializeField]
        private UILabel labValueTodayPos_;
        [SerializeField]
        private UILabel labValueTodayBest_;

        public void Set(eGPType _mode)
        {
            if(_mode == eGPType.DGP) {
                // A position of -1 is shown as "-". Other positions use N0 grouping, so 1234 shows
                // as "1,234" in cultures with comma separators.
                if (Singleton<GPMgr>.Instance.IGPInfo_.TodayPos == -1) {
                    labValueTodayPos_.text = "-";
                }
                else {
                    labValueTodayPos_.text = Singleton<GPMgr>.Instance.IGPInfo_.TodayPos.ToString("N0");
                }
                
                // The best lap time is in milliseconds and is split into minutes, seconds and
                // hundredths. For example, 83456 gives 1, 23 and 45, shown as "01:23.45".
                int min = Singleton<GPMgr>.Instance.IGPInfo_.BestLapTime / 60000;
                int sec = (Singleton<GPMgr>.Instance.IGPInfo_.BestLapTime / 1000) % 60;
                int mSec = ((Singleton<GPMgr>.Instance.IGPInfo_.BestLapTime % 1000) / 10);

                // The best-time label may be unassigned, so it is only written when present.
                if(labValueTodayBest_ != null) {
                    labValueTodayBest_.text = string.Format("{0:00}:{1:00}.{2:00}", min, sec, mSec);
                }
            }
            else {
                if (Singleton<GPMgr>.Instance.WGPInfo_.TodayPos == -1) {
                    labValueTodayPos_.text = "-";
                }
                else {
                    labValueTodayPos_.text = Singleton<GPMgr>.Instance.WGPInfo_.TodayPos.ToString("N0");
                }

                
                int min = Singleton<GPMgr>.Instance.WGPInfo_.BestLapTime / 60000;
                int sec = (Singleton<GPMgr>.Instance.WGPInfo_.BestLapTime / 1000) % 60;
                int mSec = ((Singleton<GPMgr>.Instance.WGPInfo_.BestLapTime % 1000) / 10);

                if(labValueTodayBest_ != null) {
                    labValueTodayBest_.text = string.Format("{0:00}:{1:00}.{2:00}", min, sec, mSec);
                }
            }

        }
    }
    
}
