/*
 * Part info header: Set points the upgrade item at a part type and initializes it. SetStep writes
 * the start step and, when it is in range, the end step, then recenters the row on its last
 * visible label.
 */
using CarCommand;
using Revolt3;
using static Revolt3.Constants;
using UnityEngine;

namespace UISystem.Upgrade
{
    public class uPartsInfo : MonoBehaviour
    {
        [SerializeField]
        private uUpgradeItem upgradeItem_;

        [SerializeField]
        private uAlignCenter alignCenter_;

        [SerializeField]
        private UILabel labStep_Start_;

        [SerializeField]
        private UILabel labStep_End_;

        public void Set(ePartsType _type)
        {
            this.upgradeItem_.type_ = _type;
            this.upgradeItem_.Init();
        }

        public void SetStep(int _start, int _end)
        {
            this.labStep_Start_.text = _start.ToString();
            // An end step above the max level, or zero, hides the end label and centers on the
            // start label alone: with a max of 10, SetStep(9, 11) shows only 9.
            if (_end > GlobalWeight_INT.PartsMaxLevel || _end == 0)
            {
                this.alignCenter_.lastWidget_ = this.labStep_Start_;
                this.alignCenter_.Set();
                this.labStep_End_.cachedGameObject.SetActive(false);
            }
            else
            {
                this.labStep_End_.text = _end.ToString();
                this.labStep_End_.cachedGameObject.SetActive(true);
                this.alignCenter_.lastWidget_ = this.labStep_End_;
                this.alignCenter_.Set();
            }
        }
    }
}
