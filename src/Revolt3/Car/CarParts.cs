namespace Revolt3.Car
{
	/// <summary>
	/// A car as the server sends it (an owned car, or another player's car in a multiplayer room):
	/// its joint, the step id and filled material slots of each part, class-ups and decals.
	/// </summary>
	public class CarParts
	{
		public int jointid;
		public int OperationLV;
		public int[] operationStep;
		public int ControlLV;
		public int[] controlStep;
		public int TireLV;
		public int[] tireStep;
		public int UpgradeLV;
		public int decalSlot;
		public int[] decalBuyInfo;
	}
}
