/*
 * Shows season position and season points for the daily or weekly grand prix. Any other mode
 * leaves both labels unchanged.
 */
using MyData.Data;

using Revolt3;
using Revolt3.Library;
using Revolt3.Mode;

using UnityEngine;

namespace UISystem.Mode
{
    public class uModeInfo : MonoBehaviour
    {
        [SerializeField]
        private UILabel labValueSeasonPos_;
        [SerializeField]
        private UILabel labValueSeasonP_;
        
        public void Set(eGPType _mode)
        {
            if(_mode == eGPType.DGP) {
                // A value of -1 means no season position and shows "-". Otherwise N0 formats 12345
                // as "12,345" with comma group separators. Season points always use N0, so 0 shows
                // as "0".
                if(Singleton<GPMgr>.Instance.IGPInfo_.SeasonPos == -1) {
                    labValueSeasonPos_.text = "-";
                }
                else {
                    labValueSeasonPos_.text = Singleton<GPMgr>.Instance.IGPInfo_.SeasonPos.ToString("N0");
                }
                labValueSeasonP_.text = Singleton<GPMgr>.Instance.IGPInfo_.SeasonP.ToString("N0");
            }
            else if (_mode == eGPType.WGP) {
                if (Singleton<GPMgr>.Instance.WGPInfo_.SeasonPos == -1) {
                    labValueSeasonPos_.text = "-";
                }
                else {
                    labValueSeasonPos_.text = Singleton<GPMgr>.Instance.WGPInfo_.SeasonPos.ToString("N0");
                }
                labValueSeasonP_.text = Singleton<GPMgr>.Instance.WGPInfo_.SeasonP.ToString("N0");
            }
        }
    }
}
