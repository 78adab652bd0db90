// Stand-in for the engine's ads service (UnityEngine.Advertisements), used by src/AdsUnity.cs (compiled
// only with LIVE defined): always initialized and ready; Show records the zone and answers the
// callback at once with the result the host chose (Finished by default), telling the host
// (EngineHost.Device). Any reward comes from the
// game's own server call that follows, not from here.
using System;
using System.Collections.Generic;

namespace UnityEngine.Advertisements
{
	public enum ShowResult
	{
		Failed,
		Skipped,
		Finished,
	}

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback { get; set; }
	}

	public static class Advertisement
	{
		/// <summary>Zones shown, in order.</summary>
		public static readonly List<string> Shown = new List<string>();
		/// <summary>Host: what the next shows answer.</summary>
		public static ShowResult NextResult = ShowResult.Finished;

		public static bool isInitialized
		{
			get { return true; }
		}

		public static bool IsReady()
		{
			return true;
		}

		public static void Show(string zoneId, ShowOptions options)
		{
			Shown.Add(zoneId);
			EngineHost.Device("ad shown in zone " + zoneId + ": " + NextResult);
			options?.resultCallback?.Invoke(NextResult);
		}
	}
}
