using MyData.Data;

namespace Revolt3.Car
{
	/// <summary>
	/// One car: its joint, body, decal group and class-up tables, the step of each part with its
	/// filled material slots, its decals, and the stats all of these give.
	/// </summary>
	public class CarTableData
	{
		// Material slots per part (the last is the jump part) and decals per body.
		const int SlotCount = 4;
		const int DecalCount = 5;

		public RV3_CarJointTable JointTable { get; private set; }
		public RV3_CarBodyTable BodyTable { get; private set; }
		public RV3_CarDecalGroupTable DecalGroupTable { get; private set; }
		public RV3_CarUpgradeTable UpgradeTable { get; private set; }

		// Step ids (RV3_CarPartsStepTable) of the operation, control and tire parts.
		public int OperationLV { get; private set; }
		public int ControlLV { get; private set; }
		public int TireLV { get; private set; }
		// Class-ups done (RV3_CarUpgradeTable ID).
		public int UpgradeLV { get; private set; }

		public BaseStep OperationStepData { get; private set; }
		public BaseStep ControlStepData { get; private set; }
		public BaseStep TireStepData { get; private set; }

		// Filled (1) or empty (0) material slot of each part, by position minus one.
		public int[] operationStep;
		public int[] controlStep;
		public int[] tireStep;

		// Applied decal, and bought (non zero) or not per decal.
		public int decalSlot;
		public int[] decalBuyInfo;

		// Got since the garage was last closed.
		public bool NewCar_;

		public int CarJointID { get { return JointTable.ID; } }

		public int operationLevel { get { return OperationStepData.Step; } }
		public int controlLevel { get { return ControlStepData.Step; } }
		public int tireLevel { get { return TireStepData.Step; } }

		/// <summary>
		/// The car as the tables make it (not owned, or an AI car): the joint's steps and class,
		/// empty slots, and a decal picked by the start line so cars of one body differ on the grid.
		/// </summary>
		public CarTableData(int _line, RV3_CarJointTable _jointTable)
		{
			Set(_jointTable, _jointTable.OperationLV, _jointTable.ControlLV, _jointTable.TireLV, _jointTable.UpgradeLV);
			operationStep = new int[SlotCount];
			controlStep = new int[SlotCount];
			tireStep = new int[SlotCount];
			decalSlot = _line % DecalCount;
			decalBuyInfo = new int[DecalCount];
		}

		/// <summary>
		/// The car as the server sent it.
		/// </summary>
		public CarTableData(CarParts _parts)
		{
			Set(_parts);
		}

		/// <summary>
		/// Takes the server's copy of the car again (after a class up, a part or a decal).
		/// </summary>
		public void Set(CarParts _parts)
		{
			Set(DataManager.GetRV3_CarJointTable(_parts.jointid), _parts.OperationLV, _parts.ControlLV, _parts.TireLV, _parts.UpgradeLV);
			operationStep = _parts.operationStep;
			controlStep = _parts.controlStep;
			tireStep = _parts.tireStep;
			decalSlot = _parts.decalSlot;
			decalBuyInfo = _parts.decalBuyInfo;
		}

		void Set(RV3_CarJointTable _jointTable, int _operationLV, int _controlLV, int _tireLV, int _upgradeLV)
		{
			JointTable = _jointTable;
			BodyTable = DataManager.GetRV3_CarBodyTable(_jointTable.BodyID);
			DecalGroupTable = DataManager.GetRV3_CarDecalGroupTable(BodyTable.DecalGroup);
			OperationLV = _operationLV;
			ControlLV = _controlLV;
			TireLV = _tireLV;
			UpgradeLV = _upgradeLV;
			UpgradeTable = DataManager.GetRV3_CarUpgradeTable(_upgradeLV);
			OperationStepData = new BaseStep(_operationLV);
			ControlStepData = new BaseStep(_controlLV);
			TireStepData = new BaseStep(_tireLV);
		}

		/// <summary>
		/// The car's stats now: body and class, with its parts and filled slots.
		/// </summary>
		public UIState MajorStatWithReinforce
		{
			get { return GetStat(OperationLV, operationStep, ControlLV, controlStep, TireLV, tireStep, UpgradeLV); }
		}

		/// <summary>
		/// The stats the car reaches with every part at its last step and every class-up done.
		/// </summary>
		public UIState GetMaxStat()
		{
			int[] empty = new int[SlotCount];
			return GetStat(LastStepID(OperationLV), empty, LastStepID(ControlLV), empty, LastStepID(TireLV), empty, BodyTable.BodyEndGrade);
		}

		/// <summary>
		/// The stats of this body with the given part steps, filled slots and class-ups.
		/// </summary>
		public UIState GetStat(int _operationLV, int[] _operationStep, int _controlLV, int[] _controlStep, int _tireLV, int[] _tireStep, int _upgradeLV)
		{
			RV3_CarBodyStatTable body = DataManager.GetRV3_CarBodyStatTable(BodyTable.ID, _upgradeLV);
			float[] stat = new float[] { body.TopSpeed, body.Acceleration, body.Handling, body.Nitro };
			AddPart(stat, _operationLV, _operationStep);
			AddPart(stat, _controlLV, _controlStep);
			AddPart(stat, _tireLV, _tireStep);
			return new UIState(stat[0], stat[1], stat[2], stat[3]);
		}

		/// <summary>
		/// Adds what a part gives at its step, and for each filled slot a quarter of the way to its
		/// next step.
		/// </summary>
		static void AddPart(float[] _stat, int _serialID, int[] _slots)
		{
			RV3_CarPartsStepTable step = DataManager.GetRV3_CarPartsStepTable(_serialID);
			RV3_CarPartsStepTable next = DataManager.GetRV3_CarPartsStepTable(step.NextID);
			float[] now = new float[] { step.TopSpeed, step.Acceleration, step.Handling, step.Nitro };

			float share = 0f;
			if (next != null)
			{
				int filled = 0;
				foreach (int slot in _slots)
				{
					if (slot != 0)
						++filled;
				}
				share = (float)filled / SlotCount;
			}

			float[] after = next != null ? new float[] { next.TopSpeed, next.Acceleration, next.Handling, next.Nitro } : now;
			for (int i = 0; i < _stat.Length; ++i)
			{
				_stat[i] += now[i] + (after[i] - now[i]) * share;
			}
		}

		static int LastStepID(int _serialID)
		{
			RV3_CarPartsStepTable step = DataManager.GetRV3_CarPartsStepTable(_serialID);
			while (step.NextID != 0)
			{
				step = DataManager.GetRV3_CarPartsStepTable(step.NextID);
			}
			return step.ID;
		}
	}
}
