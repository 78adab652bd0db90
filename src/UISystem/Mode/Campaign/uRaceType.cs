/*
 * Drives the speed/item race toggle by highlighting one of two buttons and publishing the choice
 * in the static PlayType. A type picked by click is kept in a static field, so it outlives this
 * component and overrides the default race type passed to SetType on later screens.
 */
using MyData.Data;

using UnityEngine;

namespace UISystem.Mode.Campaign
{
    public class uRaceType : MonoBehaviour
    {
        [SerializeField]
        private uRaceModeBtn btnSpeedRace_;
        [SerializeField]
        private uRaceModeBtn btnItemRace_;
        
        static public ePlayType PlayType = ePlayType.None;
        static private ePlayType selectedPlayType_ = ePlayType.None;


        public void SetType(ePlayType _type)
        {
            // A player's earlier click wins over the table default. Passing None to SetPlayType
            // changes neither button and leaves PlayType as it was.
            if(selectedPlayType_ != ePlayType.None) {
                SetPlayType(selectedPlayType_);
            }
            else {
                SetPlayType(_type);
            }
        }

        private void SetPlayType(ePlayType _type)
        {
            if (_type == ePlayType.Speed) {
                SetSpeedRace();
            }
            else if (_type == ePlayType.Item) {
                SetItemRace();
            }
        }


        public void OnClick_SpeedRace()
        {
            SetSpeedRace();
            selectedPlayType_ = ePlayType.Speed;
        }
        public void OnClick_ItemRace()
        {
            SetItemRace();
            selectedPlayType_ = ePlayType.Item;
        }

        private void SetSpeedRace()
        {
            btnSpeedRace_.Select(true);
            btnItemRace_.Select(false);
            PlayType = ePlayType.Speed;
        }
        private void SetItemRace()
        {
            btnItemRace_.Select(true);
            btnSpeedRace_.Select(false);
            PlayType = ePlayType.Item;
        }
    }
}
