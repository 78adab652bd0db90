/*
 * Serializable replay record holding a retire flag and count, cleared on construction.
 */
namespace Revolt3.Replay
{
	[System.Serializable]
	public class ReplayInfo
	{
		public bool IsRetire_;
		public ushort RetireCount_;
		
		public ReplayInfo()
		{
			Reset();
		}
			
		public void Reset()
		{
			IsRetire_ = false;
			RetireCount_ = 0;
		}
	}
}
