/*
 * Sets a car's class icon and a row of grade icons. Icon 0 always shows the car's starting grade
 * in its "on" state. Each later icon shows the next higher grade letter and is "on" when the
 * upgrade level reaches its position.
 */
using UnityEngine;
using Revolt3;
using Revolt3.Car;

namespace UISystem.Cargo
{
    public class uSetClass : MonoBehaviour
    {
        [SerializeField]
        private UISprite iconClass_; // 클래스 등급.
        [SerializeField]
        private UISprite[] iconUpgrade_;    // 클래스 업그레이드.

        public void Set(CarTableData _table)
        {
            // 클래스.
            iconClass_.spriteName = Constants.GetCarClassIcon(_table);

            // 업그레이드.
            int lv = GameManager.Instance.UserData.GetUpgradeLevel(_table);
            string[] gradeLetters = new string[] { "d", "c", "b", "a", "s" };
            // Example: start grade 2 gives index 1, so the letters begin at "c". With upgrade
            // level 1 and three icons, the row shows c on, b on, a off. index + icon count - 1
            // must not exceed 4.
            int index = _table.BodyTable.BodyStartGrade - 1;

            iconUpgrade_[0].spriteName = Values.MakeString("icon_", gradeLetters[index], "-class_on");

            for (int i = 1; i < iconUpgrade_.Length; ++i)
            {
                string state = lv >= i ? "on" : "off";
                iconUpgrade_[i].spriteName = Values.MakeString("icon_", gradeLetters[index + i], "-class_", state);
            }
        }
    }
}
