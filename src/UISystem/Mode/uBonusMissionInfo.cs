/*
 * Writes the two bonus mission lines of a campaign stage. Each line comes from a localized
 * template chosen by the mission type and filled with the mission's count.
 */
using MyData.Data;

using Revolt3;

using UnityEngine;

namespace UISystem.Mode
{
    public class uBonusMissionInfo : MonoBehaviour
    {
        [SerializeField]
        private UILabel labMission1_;
        [SerializeField]
        private UILabel labMission2_;
        
        public void Set(RV3_CampaignModeTable _modeTable)
        {
            string missionStr = GetMissionType(_modeTable.StageClearSubType1);
            if(missionStr != null) {
                // The template's {0} receives the count, so a template "Jump {0} times" with 3
                // reads "Jump 3 times". A type with no template leaves the line empty.
                labMission1_.text = string.Format(missionStr, _modeTable.StageClearSubValue1);
            }
            else {
                labMission1_.text = string.Empty;
            }

            missionStr = GetMissionType(_modeTable.StageClearSubType2);
            if(missionStr != null) {
                labMission2_.text = string.Format(missionStr, _modeTable.StageClearSubValue2);
            }
            else {
                labMission2_.text = string.Empty;
            }
        }

        /// <summary>
        /// Maps PerfectRace, NearMiss, NitroMaxUse and Jump to their localized templates. Any other
        /// type, Drift included, returns null, and Set then clears the line.
        /// </summary>
        private string GetMissionType(eStageClearSubType _type)
        {
            if(_type == eStageClearSubType.PerfectRace) {
                return Constants.tEXTS[(int)Constants.STR.BonusMission_PerfectRace];
            }
            else if(_type == eStageClearSubType.NearMiss) {
                return Constants.tEXTS[(int)Constants.STR.BonusMission_NearMiss];
            }
            else if(_type == eStageClearSubType.NitroMaxUse) {
                return Constants.tEXTS[(int)Constants.STR.BonusMission_Nitro];
            }
            else if(_type == eStageClearSubType.Jump) {
                return Constants.tEXTS[(int)Constants.STR.BonusMission_Jump];
            }
            return null;
        }

    }
}
