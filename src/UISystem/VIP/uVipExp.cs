/*
 * Shows the user's VIP progress against one VIP table row: a full bar and a fixed message for a
 * level already passed, an empty bar for a level not yet reached, a full bar at the max level, and
 * otherwise current exp over the row's next-level exp.
 */
using MyData.Data;
using Revolt3;
using UnityEngine;

namespace UISystem.VIP
{
    public class uVipExp : MonoBehaviour
    {
        [SerializeField]
        private UILabel labVipExp_;

        [SerializeField]
        private UISlider sliderExp_;

        public void Set(RV3_VIPTable _nowTable)
        {
            // Leaves the widgets untouched when there is no GameManager.
            if (GameManager.Instance == null)
            {
                return;
            }
            int vip_level = GameManager.Instance.UserData.MyInfo.vip_level;
            int vip_exp = GameManager.Instance.UserData.MyInfo.vip_exp;
            if (vip_level > _nowTable.VIPLevel)
            {
                this.labVipExp_.text = "해당 VIP 보상을 달성하였습니다.";
                this.sliderExp_.value = 1f;
                return;
            }
            if (vip_level < _nowTable.VIPLevel)
            {
                this.labVipExp_.text = "해당 레벨에 진입하지 못했습니다.";
                this.sliderExp_.value = 0f;
                return;
            }
            // Reached only when the row is the user's own level.
            if (vip_level == Revolt3.Constants.GlobalWeight_INT.VipMaxLevel)
            {
                this.labVipExp_.text = "최고레벨 입니다.";
                this.sliderExp_.value = 1f;
                return;
            }
            this.labVipExp_.text = Values.MakeString(new string[]
            {
                vip_exp.ToString(),
                " / ",
                _nowTable.VIPNextExp.ToString()
            });
            // InverseLerp clamps to 0..1, so 250 of 1000 gives 0.25 and exp above the target gives
            // 1.
            this.sliderExp_.value = Mathf.InverseLerp(0f, _nowTable.VIPNextExp, vip_exp);
        }
    }
}
