// Stand-in for the engine's coroutine scheduler, its yield instructions (WaitForSeconds,
// WaitForEndOfFrame, WaitForFixedUpdate, Coroutine, AsyncOperation, CustomYieldInstruction) and
// MonoBehaviour.Invoke. A coroutine runs to its first yield when started, then resumes in the
// phase of the frame its yield asks for (see EngineHost.Frame).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class YieldInstruction
	{
	}

	/// <summary>Waits this many game (scaled) seconds; resumes after Update, on a later frame.</summary>
	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float m_Seconds;

		public WaitForSeconds(float seconds)
		{
			m_Seconds = seconds;
		}
	}

	/// <summary>Resumes at the end of the frame, after LateUpdate.</summary>
	public sealed class WaitForEndOfFrame : YieldInstruction
	{
	}

	/// <summary>Resumes after the next fixed step (after FixedUpdate).</summary>
	public sealed class WaitForFixedUpdate : YieldInstruction
	{
	}

	/// <summary>A running coroutine; yielding it waits until it finishes.</summary>
	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour m_Owner;
		internal IEnumerator m_Routine;
		internal string m_Method;
		internal bool m_Done;
		internal Wait m_Wait;
		internal long m_Mark;
		internal double m_Until;
		internal object m_On;
		internal List<Coroutine> m_Waiters;

		internal Coroutine()
		{
		}
	}

	internal enum Wait
	{
		None,
		NextFrame,
		Seconds,
		FixedStep,
		EndOfFrame,
		Custom,
		Async,
		Child,
	}

	/// <summary>An operation the engine finishes over time; yielding it waits until isDone (checked after Update).</summary>
	public class AsyncOperation : YieldInstruction
	{
		/// <summary>Set by the part of the stand-in that runs the operation.</summary>
		public bool isDone { get; internal set; }

		public float progress { get; internal set; }

		internal void Complete()
		{
			progress = 1f;
			isDone = true;
		}
	}

	/// <summary>A yield instruction that waits while keepWaiting is true (checked after Update, from the next frame on).</summary>
	public abstract class CustomYieldInstruction : IEnumerator
	{
		public abstract bool keepWaiting { get; }

		public object Current
		{
			get { return null; }
		}

		public bool MoveNext()
		{
			return keepWaiting;
		}

		public void Reset()
		{
		}
	}

	internal static class Coroutines
	{
		static readonly List<Coroutine> s_Running = new List<Coroutine>();
		static long s_FixedPhase;
		static long s_EndPhase;

		internal static void Clear()
		{
			foreach (Coroutine c in s_Running)
				c.m_Done = true;
			s_Running.Clear();
			s_FixedPhase = 0;
			s_EndPhase = 0;
		}

		internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine, string method)
		{
			if (routine == null)
				throw new NullReferenceException("StartCoroutine: routine is null");
			if (Object.IsNull(owner) || owner.m_DestroyCalled || !owner.gameObject.activeInHierarchy)
			{
				Engine.LogError("Coroutine couldn't be started because the game object '" + (Object.IsNull(owner) ? "null" : owner.name) + "' is inactive!");
				return null;
			}
			Coroutine co = new Coroutine { m_Owner = owner, m_Routine = routine, m_Method = method };
			s_Running.Add(co);
			if (owner.m_Coroutines == null)
				owner.m_Coroutines = new List<Coroutine>();
			owner.m_Coroutines.Add(co);
			Step(co);
			return co;
		}

		internal static Coroutine Start(MonoBehaviour owner, string method, object value, bool hasValue)
		{
			MethodInfo m = Messages.FindMethod(owner.GetType(), method, hasValue ? 1 : 0);
			if (m == null || !typeof(IEnumerator).IsAssignableFrom(m.ReturnType))
			{
				Engine.LogError("Coroutine '" + method + "' couldn't be started!");
				return null;
			}
			object[] args = m.GetParameters().Length == 1 ? new object[] { value } : null;
			IEnumerator routine;
			try
			{
				routine = (IEnumerator)m.Invoke(owner, args);
			}
			catch (TargetInvocationException e)
			{
				Engine.LogException(e.InnerException);
				return null;
			}
			return Start(owner, routine, method);
		}

		internal static void Stop(MonoBehaviour owner, Predicate<Coroutine> match)
		{
			if (owner.m_Coroutines == null)
				return;
			foreach (Coroutine c in owner.m_Coroutines.ToArray())
				if (!c.m_Done && match(c))
					Finish(c);
		}

		/// <summary>Runs the coroutine until it yields something that makes it wait, or ends.</summary>
		static void Step(Coroutine co)
		{
			while (!co.m_Done)
			{
				bool more;
				try
				{
					more = co.m_Routine.MoveNext();
				}
				catch (Exception e)
				{
					Engine.LogException(e);
					Finish(co);
					return;
				}
				if (co.m_Done)
					return;
				if (!more)
				{
					Finish(co);
					return;
				}
				if (!Park(co, co.m_Routine.Current))
					return;
			}
		}

		/// <summary>Records what the coroutine waits for; true when it can go on at once.</summary>
		static bool Park(Coroutine co, object y)
		{
			co.m_On = y;
			switch (y)
			{
				case WaitForSeconds w:
					co.m_Wait = Wait.Seconds;
					co.m_Mark = Time.frameCount;
					co.m_Until = Time.s_Time + w.m_Seconds;
					return false;
				case WaitForFixedUpdate _:
					co.m_Wait = Wait.FixedStep;
					co.m_Mark = s_FixedPhase;
					return false;
				case WaitForEndOfFrame _:
					co.m_Wait = Wait.EndOfFrame;
					co.m_Mark = s_EndPhase;
					return false;
				case Coroutine child:
					if (child.m_Done)
						return true;
					WaitOn(co, child);
					return false;
				case AsyncOperation _:
					co.m_Wait = Wait.Async;
					return false;
				case CustomYieldInstruction _:
					co.m_Wait = Wait.Custom;
					co.m_Mark = Time.frameCount;
					return false;
				case IEnumerator nested:
					Coroutine inner = new Coroutine { m_Owner = co.m_Owner, m_Routine = nested };
					s_Running.Add(inner);
					co.m_Owner.m_Coroutines.Add(inner);
					Step(inner);
					if (inner.m_Done)
						return true;
					WaitOn(co, inner);
					return false;
				default:
					co.m_Wait = Wait.NextFrame;
					co.m_Mark = Time.frameCount;
					return false;
			}
		}

		static void WaitOn(Coroutine co, Coroutine child)
		{
			co.m_Wait = Wait.Child;
			co.m_On = child;
			if (child.m_Waiters == null)
				child.m_Waiters = new List<Coroutine>();
			child.m_Waiters.Add(co);
		}

		/// <summary>Ends (or stops) a coroutine; those waiting on it go on at once.</summary>
		static void Finish(Coroutine co)
		{
			co.m_Done = true;
			co.m_Wait = Wait.None;
			s_Running.Remove(co);
			co.m_Owner.m_Coroutines?.Remove(co);
			if (co.m_Waiters == null)
				return;
			foreach (Coroutine w in co.m_Waiters)
				if (!w.m_Done && w.m_Wait == Wait.Child && ReferenceEquals(w.m_On, co))
					Resume(w);
			co.m_Waiters = null;
		}

		static void Resume(Coroutine co)
		{
			if (Object.IsNull(co.m_Owner))
			{
				Finish(co);
				return;
			}
			co.m_Wait = Wait.None;
			Step(co);
		}

		/// <summary>After each fixed step: coroutines waiting for WaitForFixedUpdate.</summary>
		internal static void FixedPhase()
		{
			long phase = ++s_FixedPhase;
			foreach (Coroutine co in s_Running.ToArray())
				if (!co.m_Done && co.m_Wait == Wait.FixedStep && co.m_Mark < phase)
					Resume(co);
		}

		/// <summary>After Update: yield null, WaitForSeconds and AsyncOperation, then custom instructions
		/// (a finished WWW goes on after the frame's yield null, in the engine's order).</summary>
		internal static void UpdatePhase()
		{
			Coroutine[] running = s_Running.ToArray();
			foreach (Coroutine co in running)
				if (co.m_Wait != Wait.Custom)
					Check(co);
			foreach (Coroutine co in running)
				if (co.m_Wait == Wait.Custom)
					Check(co);
		}

		static void Check(Coroutine co)
		{
			if (co.m_Done)
				return;
			bool go;
			switch (co.m_Wait)
			{
				case Wait.NextFrame:
					go = Time.frameCount > co.m_Mark;
					break;
				case Wait.Seconds:
					go = Time.frameCount > co.m_Mark && Time.s_Time >= co.m_Until - 1e-9;
					break;
				case Wait.Async:
					go = ((AsyncOperation)co.m_On).isDone;
					break;
				case Wait.Custom:
					try
					{
						go = Time.frameCount > co.m_Mark && !((CustomYieldInstruction)co.m_On).keepWaiting;
					}
					catch (Exception e)
					{
						Engine.LogException(e);
						Finish(co);
						return;
					}
					break;
				default:
					go = false;
					break;
			}
			if (go)
				Resume(co);
		}

		/// <summary>At the end of the frame: coroutines waiting for WaitForEndOfFrame.</summary>
		internal static void EndOfFramePhase()
		{
			long phase = ++s_EndPhase;
			foreach (Coroutine co in s_Running.ToArray())
				if (!co.m_Done && co.m_Wait == Wait.EndOfFrame && co.m_Mark < phase)
					Resume(co);
		}
	}

	internal static class Invokes
	{
		sealed class Entry
		{
			public MonoBehaviour Owner;
			public string Method;
			public double Due;
			public float Repeat;
			public bool Cancelled;
		}

		static readonly List<Entry> s_Entries = new List<Entry>();

		internal static void Clear()
		{
			s_Entries.Clear();
		}

		internal static void Add(MonoBehaviour owner, string method, float time, float repeat)
		{
			s_Entries.Add(new Entry { Owner = owner, Method = method, Due = Time.s_Time + time, Repeat = repeat });
		}

		internal static void Cancel(MonoBehaviour owner, string method)
		{
			foreach (Entry e in s_Entries)
				if (ReferenceEquals(e.Owner, owner) && (method == null || e.Method == method))
					e.Cancelled = true;
			s_Entries.RemoveAll(e => e.Cancelled);
		}

		internal static bool IsInvoking(MonoBehaviour owner, string method)
		{
			foreach (Entry e in s_Entries)
				if (!e.Cancelled && ReferenceEquals(e.Owner, owner) && (method == null || e.Method == method))
					return true;
			return false;
		}

		/// <summary>After Update: calls the invokes that are due, in the order they were made.</summary>
		internal static void UpdatePhase()
		{
			foreach (Entry e in s_Entries.ToArray())
			{
				if (e.Cancelled)
					continue;
				if (Object.IsNull(e.Owner))
				{
					e.Cancelled = true;
					continue;
				}
				if (Time.s_Time < e.Due - 1e-9)
					continue;
				if (e.Repeat > 0f)
					e.Due += e.Repeat;
				else
					e.Cancelled = true;
				MethodInfo m = Messages.FindMethod(e.Owner.GetType(), e.Method, 0);
				if (m == null)
					Engine.LogError("Trying to Invoke method: " + e.Owner.GetType().Name + "." + e.Method + " couldn't be called.");
				else
					Messages.Call(e.Owner, m, null);
			}
			s_Entries.RemoveAll(e => e.Cancelled);
		}
	}
}
