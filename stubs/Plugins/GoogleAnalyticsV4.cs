// Stand-in for the Google Analytics v4 plug-in's component: sessions and events are recorded,
// nothing is sent.
using System.Collections.Generic;
using UnityEngine;

public class GoogleAnalyticsV4 : MonoBehaviour
{
	public class Event
	{
		public string Category;
		public string Action;
		public string Label;
		public long Value;
	}

	public bool InSession { get; private set; }

	/// <summary>Events logged, in order.</summary>
	public readonly List<Event> Events = new List<Event>();

	public void StartSession()
	{
		InSession = true;
	}

	public void StopSession()
	{
		InSession = false;
	}

	public void LogEvent(string eventCategory, string eventAction, string eventLabel, long value)
	{
		Events.Add(new Event { Category = eventCategory, Action = eventAction, Label = eventLabel, Value = value });
	}
}
