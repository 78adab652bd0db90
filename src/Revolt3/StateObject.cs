namespace Revolt3
{
	/// <summary>
	/// The multiplayer room the server placed the player in (NetworkManager.ReqMultiRoomJoin).
	/// </summary>
	public class StateObject
	{
		public int RoomKey { get; private set; }

		public StateObject(int _roomKey)
		{
			RoomKey = _roomKey;
		}
	}
}
