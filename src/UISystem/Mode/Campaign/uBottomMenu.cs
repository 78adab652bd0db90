/*
 * Fills the campaign stage's bottom menu from a mode table row: the bonus mission text, the
 * default race type for the race-type selector, and whether the tutorial arrow shows.
 */
using MyData.Data;


using UnityEngine;

namespace UISystem.Mode.Campaign
{
    public class uBottomMenu : MonoBehaviour
    {
        [SerializeField]
        private uRaceType raceType_;
        [SerializeField]
        private uBonusMissionInfo bonusMissionInfo_;
        [SerializeField]
        private GameObject objTutorialArrow_;

        public void Set(RV3_CampaignModeTable _modeTable, bool _tutorial = false)
        {
            bonusMissionInfo_.Set(_modeTable);
            raceType_.SetType(GetType(_modeTable.DefaultRaceSelect));
            objTutorialArrow_.SetActive(_tutorial);
        }


        /// <summary>
        /// None maps to None, ItemRace maps to Item, and every other race type falls through to
        /// Speed.
        /// </summary>
        private ePlayType GetType(eRaceType _type)
        {
            if (_type == eRaceType.None) {
                return ePlayType.None;
            }
            else if (_type == eRaceType.ItemRace) {
                return ePlayType.Item;
            }
            else {
                return ePlayType.Speed;
            }
        }
    }
}
