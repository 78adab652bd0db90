/*
 * Shows one reward row: the rank with an ordinal suffix, centred, and the BP reward amount.
 */
using UnityEngine;

namespace UISystem.Mode
{
    public class uModeRewards : MonoBehaviour
    {
        [SerializeField]
        private uBoldLabel blabRank_;
        [SerializeField]
        private uWidgetWithLabel wwlItem_;

        public void Set(int _rank, int _rewardBp)
        {
            // Ranks 1 and 2 take the ST and ND suffixes. Every other rank takes RD, so 4 shows
            // with the RD suffix too.
            if (_rank == 1) {
                string strRank = Values.MakeString(_rank.ToString(), Revolt3.GameManager.GetString(Revolt3.Constants.STR.ST));
                blabRank_.Set(uBoldLabel.eBoldPos.Front, uBoldLabel.eBoldType.Big, strRank, 3);
            }
            else if (_rank == 2) {
                string strRank = Values.MakeString(_rank.ToString(), Revolt3.GameManager.GetString(Revolt3.Constants.STR.ND));
                blabRank_.Set(uBoldLabel.eBoldPos.Front, uBoldLabel.eBoldType.Big, strRank, 3);
            }
            else {
                string strRank = Values.MakeString(_rank.ToString(), Revolt3.GameManager.GetString(Revolt3.Constants.STR.RD));
                blabRank_.Set(uBoldLabel.eBoldPos.Front, uBoldLabel.eBoldType.Big, strRank, 3);
            }
            blabRank_.SetAlignCenter();
            // The "#,0" format shows 0 as "0" and 1500 as "1,500".
            wwlItem_.text_ = _rewardBp.ToString("#,0");
        }
    }
}
