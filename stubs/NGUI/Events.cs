// Stand-in for NGUI's event plumbing: EventDelegate (a callback, or a target component and method
// name as the inspector stores it, called by reflection), UIEventListener (turns the messages the
// NGUI camera sends into delegate calls) and UIInput (a text field: value, label, change/submit lists).
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

[System.Serializable]
public class EventDelegate
{
	public delegate void Callback();

	Callback mCallback;

	/// <summary>The component and parameterless method to call when no callback is given.</summary>
	public MonoBehaviour target;
	public string methodName;

	public bool oneShot;

	public EventDelegate() { }

	public EventDelegate(Callback call)
	{
		mCallback = call;
	}

	public EventDelegate(MonoBehaviour target, string methodName)
	{
		this.target = target;
		this.methodName = methodName;
	}

	public bool Execute()
	{
		if (mCallback != null)
		{
			mCallback();
			return true;
		}
		if (target == null || string.IsNullOrEmpty(methodName)) return false;
		for (System.Type t = target.GetType(); t != null; t = t.BaseType)
		{
			MethodInfo m = t.GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, System.Type.EmptyTypes, null);
			if (m != null)
			{
				m.Invoke(target, null);
				return true;
			}
		}
		return false;
	}

	/// <summary>Runs each delegate in order; the list may change while it runs (one-shots leave it).</summary>
	public static void Execute(List<EventDelegate> list)
	{
		if (list == null) return;
		for (int i = 0; i < list.Count; )
		{
			EventDelegate del = list[i];
			if (del == null) { ++i; continue; }
			del.Execute();
			if (i >= list.Count) break;
			if (list[i] != del) continue;
			if (del.oneShot) list.RemoveAt(i);
			else ++i;
		}
	}

	/// <summary>Replaces the list's contents with the one callback.</summary>
	public static EventDelegate Set(List<EventDelegate> list, Callback callback)
	{
		list.Clear();
		EventDelegate del = new EventDelegate(callback);
		list.Add(del);
		return del;
	}

	public static EventDelegate Add(List<EventDelegate> list, Callback callback)
	{
		EventDelegate del = new EventDelegate(callback);
		list.Add(del);
		return del;
	}
}

public class UIEventListener : MonoBehaviour
{
	public delegate void VoidDelegate(GameObject go);
	public delegate void BoolDelegate(GameObject go, bool state);

	public VoidDelegate onClick;
	public BoolDelegate onHover;

	void OnClick() { if (onClick != null) onClick(gameObject); }

	void OnHover(bool isOver) { if (onHover != null) onHover(gameObject, isOver); }

	public static UIEventListener Get(GameObject go)
	{
		UIEventListener listener = go.GetComponent<UIEventListener>();
		if (listener == null) listener = go.AddComponent<UIEventListener>();
		return listener;
	}
}

public class UIInput : MonoBehaviour
{
	/// <summary>The input whose onChange/onSubmit list is running.</summary>
	public static UIInput current;

	public UILabel label;
	public string defaultText = "";
	public List<EventDelegate> onChange = new List<EventDelegate>();
	public List<EventDelegate> onSubmit = new List<EventDelegate>();

	[SerializeField] string mValue = "";

	/// <summary>Setting it shows the text on the label (the default text when empty) and runs onChange if it changed.</summary>
	public string value
	{
		get { return mValue; }
		set
		{
			value = value ?? "";
			if (label != null) label.text = value.Length > 0 ? value : defaultText;
			if (value == mValue) return;
			mValue = value;
			Run(onChange);
		}
	}

	internal void Submit()
	{
		Run(onSubmit);
	}

	void Run(List<EventDelegate> list)
	{
		UIInput before = current;
		current = this;
		EventDelegate.Execute(list);
		current = before;
	}
}
