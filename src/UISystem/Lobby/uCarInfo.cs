/*
 * Fills the lobby car info panel from the user's selected car table data: body type, class icon,
 * localized name, the stat items, and the current and maximum total scores. Start calls Init once.
 * Init returns without changes while UIMainCar.Ins or its MyCar is null, so it can be called again
 * once the main car exists.
 */
using System;
using UnityEngine;
using Revolt3;
using Revolt3.Car;
using Revolt3.UI;

namespace UISystem.Lobby
{
    public class uCarInfo : MonoBehaviour
    {
        [SerializeField] private UILabel        labName_;

        [SerializeField] private UILabel        labScoreNow_;
        [SerializeField] private UILabel        labScoreTotal_;
        [SerializeField] private UISprite       iconClass_;
        [SerializeField] private uSetBodyType   bodyType_;

        [SerializeField] private uCarStateItem[] items_;

        private void Awake()
        {
        }

        void Start()
        {
            Init();
        }

        public void Init()
        {
            if(UIMainCar.Ins == null)
                return;
           
            if(UIMainCar.Ins.MyCar == null)
                return;

        CarTableData carData    = GameManager.Instance.UserData.SelectedCarTableData;

            bodyType_.Init(carData.BodyTable.BodyType);
            iconClass_.spriteName = Constants.GetCarClassIcon(carData);
            labName_.text = Revolt3.GameManager.GetString(carData.BodyTable.CarBodyName);
            labName_.MakePixelPerfect();

            // Current stats include reinforcement, and every item receives the same current and
            // max pair.
            UIState state    = carData.MajorStatWithReinforce;
            UIState statemax = carData.GetMaxStat();

            for(int i = 0; i < items_.Length; ++i)
            {
                items_[i].Set(state, statemax);
            }

            // Scores are floored before display, so 1234.9 shows as "1234".
            labScoreNow_.text   = Mathf.FloorToInt(state.TotalScore)+"";

            labScoreTotal_.text = Mathf.FloorToInt(statemax.TotalScore)+"";
        }
    }
}
