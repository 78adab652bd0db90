/*
 * Passes car stats to every compare row. Set with a table shows current stats against the max;
 * when an upgrade is requested and a next level exists, it also shows the stats at that next
 * level, computed from the current part levels and steps. The other two overloads pass ready-made
 * current, next and max stats to each row.
 */
using CarCommand;
using Revolt3;
using Revolt3.Car;
using static Revolt3.Constants;
using UnityEngine;

namespace UISystem.Upgrade
{
    public class uUpgradeState : MonoBehaviour
    {
        [SerializeField]
        private uCarStateItem_Compare[] carState_;

        public void Set(CarTableData _table, bool _upgrade)
        {
            UIState majorStatWithReinforce = _table.MajorStatWithReinforce;
            UIState maxStat = _table.GetMaxStat();
            // A NextLv of zero or less means there is no further level, so the current-versus-max
            // view is used even when an upgrade is requested.
            if (_upgrade && _table.UpgradeTable.NextLv > 0)
            {
                // Stats are recomputed from the current part levels and steps, but with the
                // upgrade table's next level.
                UIState stat = _table.GetStat(_table.OperationLV, _table.operationStep, _table.ControlLV, _table.controlStep, _table.TireLV, _table.tireStep, _table.UpgradeTable.NextLv);
                for (int i = 0; i < this.carState_.Length; i++)
                {
                    this.carState_[i].Set(majorStatWithReinforce, stat, maxStat, true);
                }
                return;
            }
            for (int j = 0; j < this.carState_.Length; j++)
            {
                this.carState_[j].Set(majorStatWithReinforce, maxStat);
            }
        }

        /// <summary>
        /// Differs from the three-stat Set only in which row method it calls.
        /// </summary>
        public void SetUpgradePartStat(UIState _nowStat, UIState _nextStat, UIState _maxStat)
        {
            for (int i = 0; i < this.carState_.Length; i++)
            {
                this.carState_[i].SetUpgradePartStat(_nowStat, _nextStat, _maxStat);
            }
        }

        public void Set(UIState _nowStat, UIState _nextStat, UIState _maxStat)
        {
            for (int i = 0; i < this.carState_.Length; i++)
            {
                this.carState_[i].Set(_nowStat, _nextStat, _maxStat, true);
            }
        }
    }
}
