/*
 * Fills a car piece info panel from a CarTableData with class icons, body type, piece count, name,
 * icon, grade background and stat rows. The piece count's denominator depends on whether the
 * player already owns the car. With _upgrade set and a next upgrade level present, each stat row
 * compares current stats against next-level stats; otherwise it shows current against max.
 */
using Revolt3;
using Revolt3.Car;
using UnityEngine;

namespace UISystem.Cargo
{
    public class uPieceInfo : MonoBehaviour
    {
        [SerializeField]
        private UILabel labCarName_;    // 차량 이름.
        [SerializeField]
        private UISprite carGradeBg_;   // 차량 배경.
        [SerializeField]
        private MyUITexture iconCar_;   // 차량 텍스쳐.
        [SerializeField]
        private uCarBodyType carBodyType_;  // 차량 타입.
        [SerializeField]
        private uSetClass setClass_; // 차량 클래스.
        [SerializeField]
        private uWidgetWithLabel wwlPiecesCount_;   // 조각 정보.
        [SerializeField]
        private uCarStateItem_Compare[] carState_;  // 차량 스텟 정보.

        private readonly int maxCarSize_ = 175; // 차량 텍스쳐 Max Size.

        public void Set(CarTableData _table, bool _upgrade = false)
        {
            // 10. 클래스.
            setClass_.Set(_table);

            // 4. 차량 타입.
            carBodyType_.Init(_table.BodyTable.BodyType);

            // Pieces are counted in the inventory by the car's kit ID.
            int count = GameManager.Instance.UserData.GetInvenCount(_table.BodyTable.CarKitID);

            // 8. 차량 조각 갯수.
            if (GameManager.Instance.UserData.CheckHaveCar(_table.CarJointID))
            {
                int curLv = GameManager.Instance.UserData.GetUpgradeLevel(_table);

                // Owned car below level 2: shows count over upgrade cost, for example 12 pieces
                // and a cost of 30 gives "12/30". Level 2 or higher shows the Max string.
                if (curLv < 2)
                {
                    wwlPiecesCount_.text_ = Values.MakeString(count.ToString(), "/", _table.UpgradeTable.CarUpgradeValue.ToString());
                }
                else
                {
                    wwlPiecesCount_.text_ = Constants.STR.Max;
                }
            }
            else
            {
                // An unowned car shows the count against the kit value from the body table.
                wwlPiecesCount_.text_ = Values.MakeString(count.ToString(), "/", _table.BodyTable.CarKitValue.ToString());
            }

            // 1. 차량 이름.
            labCarName_.text = GameManager.GetString(_table.BodyTable.CarBodyName);
            // 2. 차량 이미지.
            BundleMgr.Ins.LoadCarIcon(iconCar_, _table.BodyTable.CarBodyIcon, null, false);
            // The icon is forced to a 175 by 175 square after the load call.
            iconCar_.height = iconCar_.width = maxCarSize_;
            // 3. 차량 등급 배경.
            carGradeBg_.color = Values.CarGradeBgColor[_table.BodyTable.CarGrade];

            // 12. 스텟 정보.
            Revolt3.Car.UIState stat = _table.MajorStatWithReinforce;
            Revolt3.Car.UIState maxStat = _table.GetMaxStat();

            if (_upgrade && _table.UpgradeTable.NextLv > 0)
            {
                // Next-level stats keep the current operation, control and tire levels and steps,
                // and change only the upgrade level to NextLv.
                Revolt3.Car.UIState nextStat = _table.GetStat(_table.OperationLV, _table.operationStep, _table.ControlLV, _table.controlStep, _table.TireLV, _table.tireStep, _table.UpgradeTable.NextLv);

                for (int i = 0; i < carState_.Length; ++i)
                {
                    // Every row receives the same stat sets.
                    carState_[i].Set(stat, nextStat, maxStat, true);
                }
            }
            else
            {
                for (int i = 0; i < carState_.Length; ++i)
                {
                    carState_[i].Set(stat, maxStat);
                }
            }
        }
    }
}
