/*
 * Lists the top three daily rewards and top three weekly rewards for the current car rank. It
 * keeps the mode so the click handlers can open the full reward popup for it.
 */
using MyData.Data;

using Revolt3;
using Revolt3.Library;
using Revolt3.Mode;

using System;

using UnityEngine;

namespace UISystem.Mode
{
    public class uRewardInfo : MonoBehaviour
    {
        [SerializeField]
        private uModeRewards[] dailyRewards_ = new uModeRewards[3];
        [SerializeField]
        private uModeRewards[] leaderboardRewards_ = new uModeRewards[3];

        [NonSerialized] private eGPType mode_;

        public void Set(eGPType _mode)
        {
            this.mode_ = _mode;
            var rewards = MyData.Data.DataManager.GetRV3_WGPRewardTables();

            int daily = 0;
            int leaderboard = 0;
            
            // Rows of another car rank are skipped. A slot is filled only when a row's start rank
            // equals the next slot number, so rows must come in rank order. With daily rows ranked
            // 1, 2 and 3, all three slots fill. If rank 2 comes before rank 1, rank 2 is skipped
            // and only the first slot fills.
            for (int i = 0;i < rewards.Length;i++) {
                if(rewards[i].RankType != Singleton<GPMgr>.Instance.curGpxCarRank) {
                    continue;
                }
                
                if(daily < dailyRewards_.Length && rewards[i].RaceDayType == eRaceDayType.Daily && rewards[i].RankStart == daily + 1) {
                    dailyRewards_[daily++].Set(rewards[i].RankStart, rewards[i].RewardValue1);
                }

                if(leaderboard < leaderboardRewards_.Length && rewards[i].RaceDayType == eRaceDayType.Weekly && rewards[i].RankStart == leaderboard + 1) {
                    leaderboardRewards_[leaderboard++].Set(rewards[i].RankStart, rewards[i].RewardValue1);
                }

                // Stops once both slot arrays are full.
                if(daily >= dailyRewards_.Length && leaderboard >= leaderboardRewards_.Length) {
                    break;
                }
            }
        }

        public void OnClick_Daily()
        {
            uPopupMode_Rewards.Value value = new uPopupMode_Rewards.Value(eRaceDayType.Daily, mode_);
            UIManager.Instance.OpenSubUI(eSubUI.SU_POPUP_MODE_REWARDS, value);
        }

        public void OnClick_RaceEnd()
        {
            uPopupMode_Rewards.Value value = new uPopupMode_Rewards.Value(eRaceDayType.Weekly, mode_);
            UIManager.Instance.OpenSubUI(eSubUI.SU_POPUP_MODE_REWARDS, value);
        }

    }
}
