// Stand-in for the ValuePotion plug-in (marketing campaigns shown at named placements, and its push
// registration). No campaign is shown: the placements asked for are recorded in order.
using System.Collections.Generic;

public static class ValuePotionManager
{
	public static bool PushEnabled { get; private set; }
	public static string GcmSenderId { get; private set; }

	/// <summary>Placements asked for, in order.</summary>
	public static readonly List<string> Placements = new List<string>();

	public static void SetPushEnable(bool enable)
	{
		PushEnabled = enable;
	}

	public static void InitGCM(string senderId)
	{
		GcmSenderId = senderId;
	}

	public static void OpenInterstitial(string placement)
	{
		Placements.Add(placement);
	}
}
