/*
 * Sets the campaign mission label from the stage's clear type and drops its label reference when
 * the component is destroyed.
 */
using MyData.Data;

using UnityEngine;

namespace UISystem.Mode.Campaign
{
    public class uModeInfo : MonoBehaviour
    {
        [SerializeField]
        private UILabel labMission_;

        public void Set(RV3_CampaignModeTable _table)
        {
            // Ranking shows the top-3 text and Boss shows the boss-win text. Any other clear type
            // leaves the label as it was.
            if(_table.StageClearBaseType == eStageClearType.Ranking) {
                labMission_.text = Revolt3.Constants.tEXTS[(int)Revolt3.Constants.STR.Mission_BossTop3];
            }
            else if(_table.StageClearBaseType == eStageClearType.Boss) {
                labMission_.text = Revolt3.Constants.tEXTS[(int)Revolt3.Constants.STR.Mission_BossWin];
            }
        }

        public void Release()
        {
            this.labMission_ = null;
        }

        void OnDestroy()
        {
            Release();
        }
    }
}
