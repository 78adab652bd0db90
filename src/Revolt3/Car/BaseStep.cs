using MyData.Data;

namespace Revolt3.Car
{
	/// <summary>
	/// One part of a car at its current step (its RV3_CarPartsStepTable row): the next step, and
	/// the material, material count and coins of each slot. A slot's index is its position minus one.
	/// </summary>
	public class BaseStep
	{
		private RV3_CarPartsStepTable table_;

		public BaseStep(int _serialID)
		{
			table_ = DataManager.GetRV3_CarPartsStepTable(_serialID);
		}

		public int Step { get { return table_.Step; } }

		public int NextID { get { return table_.NextID; } }

		/// <summary>
		/// The step after this one; 0 at the last step.
		/// </summary>
		public int NextStep
		{
			get
			{
				RV3_CarPartsStepTable next = DataManager.GetRV3_CarPartsStepTable(table_.NextID);
				return next != null ? next.Step : 0;
			}
		}

		/// <summary>
		/// How many of the first three slots must be filled before the step-up.
		/// </summary>
		public int MaxStepCount { get { return table_.MaxStepCount; } }

		public int StepUpCost { get { return table_.StepUpCost; } }

		/// <summary>
		/// The slot's material; null when the slot takes none.
		/// </summary>
		public RV3_ItemTable GetMaterialType(ePartsPostion _position)
		{
			return DataManager.GetRV3_ItemTable(BySlot(_position, table_.Material1, table_.Material2, table_.Material3, table_.Material4));
		}

		public int GetMaterialCost(ePartsPostion _position)
		{
			return BySlot(_position, table_.MaterialCost1, table_.MaterialCost2, table_.MaterialCost3, table_.MaterialCost4);
		}

		public int GetCoinCost(ePartsPostion _position)
		{
			return BySlot(_position, table_.CoinCost1, table_.CoinCost2, table_.CoinCost3, table_.CoinCost4);
		}

		static int BySlot(ePartsPostion _position, int _slot1, int _slot2, int _slot3, int _slot4)
		{
			return new int[] { _slot1, _slot2, _slot3, _slot4 }[(int)_position - 1];
		}
	}
}
