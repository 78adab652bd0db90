/*
 * Builds the campaign mission panel from a mode table row. It shows either a boss-win marker or a
 * required finishing rank with an ordinal suffix, plus a two-line bonus mission summary. Set is
 * the entry point and the private helpers each fill one part. The two click handlers show and hide
 * the bonus mission panel.
 */
using MyData.Data;

using Revolt3;

using UnityEngine;

namespace UISystem.Mode.Campaign
{
    public class uMission : MonoBehaviour
    {
        [SerializeField]
        private GameObject objBoss_;
        [SerializeField]
        private GameObject objRank_;
        [SerializeField]
        private GameObject objBonusMission_;
        [SerializeField]
        private UILabel labIn_;
        [SerializeField]
        private uBoldLabel labValue_;
        [SerializeField]
        private UILabel labValueBonusMission_;

        public void Set(RV3_CampaignModeTable _modeTable)
        {
            if (_modeTable.StageClearBaseType == eStageClearType.Boss) {
                SetBossWin();
            }
            else {
                SetRank(_modeTable.StageClearBaseValue);
            }

            SetBonusMission(_modeTable.StageClearSubType1, _modeTable.StageClearSubValue1, _modeTable.StageClearSubType2, _modeTable.StageClearSubValue2);
        }

        private void SetBossWin()
        {
            objRank_.SetActive(false);
            objBoss_.SetActive(true);
        }

        /// <summary>
        /// Ranks 1, 2 and 3 get the localized ST, ND and RD suffixes appended. Any other rank is
        /// shown as the bare number, so 4 stays "4".
        /// </summary>
        private void SetRank(int _rank)
        {
            objRank_.SetActive(true);
            objBoss_.SetActive(false);
            labIn_.text = "in";
            
            string strRank = _rank.ToString();

            if(_rank == 1) {
                strRank = Values.MakeString(strRank, GameManager.GetString(Constants.STR.ST));
            }
            else if(_rank == 2) {
                strRank = Values.MakeString(strRank, GameManager.GetString(Constants.STR.ND));
            }
            else if(_rank == 3) {
                strRank = Values.MakeString(strRank, GameManager.GetString(Constants.STR.RD));
            }

            labValue_.Set(uBoldLabel.eBoldPos.Front, uBoldLabel.eBoldType.Big, strRank);
        }

        private void SetBonusMission(eStageClearSubType _type1, int _count1, eStageClearSubType _type2, int _count2)
        {
            string totalStr;
            string type = GetMissionType(_type1);
            // The first line is the localized mission-number template formatted with 1, then " :
            // ", the type name, a space, the count and a newline. The second line repeats this
            // with 2 and no trailing newline. For example, a template "Mission {0}" with NearMiss
            // and 5 gives "Mission 1 : NearMiss 5".
            totalStr = Values.MakeString(string.Format(GameManager.GetString(Constants.STR.MissionNum), 1), " : ", type, " ", _count1.ToString(), "\n");
            type = GetMissionType(_type2);
            totalStr = Values.MakeString(totalStr, string.Format(GameManager.GetString(Constants.STR.MissionNum), 2), " : ", type, " ", _count2.ToString());
            labValueBonusMission_.text = totalStr;
        }
        /// <summary>
        /// Returns the enum member's own name for PerfectRace, NearMiss, NitroMaxUse, Jump and
        /// Drift, and null for any other type.
        /// </summary>
        private string GetMissionType(eStageClearSubType _type)
        {
            if (_type == eStageClearSubType.PerfectRace) {
                return _type.ToString();
            }
            else if (_type == eStageClearSubType.NearMiss) {
                return _type.ToString();
            }
            else if (_type == eStageClearSubType.NitroMaxUse) {
                return _type.ToString();
            }
            else if (_type == eStageClearSubType.Jump) {
                return _type.ToString();
            }
            else if (_type == eStageClearSubType.Drift) {
                return _type.ToString();
            }
            return null;
        }


        public void OnClick_OpenBonusMission()
        {
            objBonusMission_.SetActive(true);
        }
        public void OnClick_CloseBonusMission()
        {
            objBonusMission_.SetActive(false);
        }

    }
}
