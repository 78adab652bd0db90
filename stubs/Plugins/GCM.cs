// Stand-in for the GCM push plug-in (Google Cloud Messaging for Unity, Android): registration with
// the sender ID, the push callbacks, and the local notifications the game schedules. There is no
// push service: registration is recorded and no callback is ever answered; scheduled notifications
// are kept in a list (cleared by ClearAllNotifications) and told to the host (EngineHost.Device),
// never shown.
using System;
using System.Collections.Generic;

public static class GCM
{
	public class Notification
	{
		public int Id;
		/// <summary>Seconds from scheduling until it would show.</summary>
		public long Delay;
		public string Title;
		public string Message;
	}

	public static bool Initialized { get; private set; }
	public static string SenderId { get; private set; }
	public static bool NotificationsEnabled { get; private set; } = true;

	/// <summary>The notifications scheduled and not cleared, in order.</summary>
	public static readonly List<Notification> Scheduled = new List<Notification>();

	public static void Initialize()
	{
		Initialized = true;
	}

	public static void Register(string senderId)
	{
		SenderId = senderId;
	}

	public static void SetErrorCallback(Action<string> callback)
	{
	}

	public static void SetMessageCallback(Action<Dictionary<string, object>> callback)
	{
	}

	public static void SetRegisteredCallback(Action<string> callback)
	{
	}

	public static void SetUnregisteredCallback(Action<string> callback)
	{
	}

	public static void SetDeleteMessagesCallback(Action<int> callback)
	{
	}

	public static bool GetNotificationsEnabled()
	{
		return NotificationsEnabled;
	}

	public static void SetNotificationsEnabled(bool enabled)
	{
		NotificationsEnabled = enabled;
	}

	/// <summary>Schedules a local notification; one with the same id replaces it.</summary>
	public static void SendNotification(int id, long delay, string title, string message)
	{
		Scheduled.RemoveAll(n => n.Id == id);
		Scheduled.Add(new Notification { Id = id, Delay = delay, Title = title, Message = message });
		UnityEngine.EngineHost.Device("notification in " + delay + " s: " + title + " (" + message + ")");
	}

	public static void ClearAllNotifications()
	{
		if (Scheduled.Count > 0)
			UnityEngine.EngineHost.Device("notifications cancelled: " + Scheduled.Count);
		Scheduled.Clear();
	}
}
