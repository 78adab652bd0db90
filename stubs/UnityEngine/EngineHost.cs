// Stand-in for the engine's player loop and object bookkeeping. EngineHost is what the host (the
// start, the tests) drives: Reset, Frame, Run and the application pause/quit messages. Engine keeps
// the objects alive in the one scene and does what the engine does when they come to life, change
// active state or are destroyed; Messages finds and calls the message methods by name.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class EngineHost
	{
		/// <summary>Raised at the start of each frame, after the clock has advanced.</summary>
		public static event Action FrameBegin;

		/// <summary>Raised each fixed step, after the FixedUpdate messages.</summary>
		public static event Action FixedStep;

		/// <summary>Raised at the end of each frame, after the end-of-frame coroutines.</summary>
		public static event Action FrameEnd;

		/// <summary>
		/// What the device shows outside the game (an ad, a notification, a store dialog...): the
		/// stand-ins tell it here as it happens; the host prints it.
		/// </summary>
		public static event Action<string> DeviceEvent;

		/// <summary>The device's date when the clock was at 0 (UTC); Reset sets it to now in whole seconds (as the
		/// server counts), so that the same commands show the same countdowns; tests may set it.</summary>
		public static DateTime DeviceStart { get; set; } = DateTime.UtcNow;

		/// <summary>The device's date: DeviceStart plus the simulated real time since.</summary>
		public static DateTime DeviceNow
		{
			get { return DeviceStart.AddSeconds(Time.s_UnscaledTime); }
		}

		/// <summary>A stand-in tells what the device shows.</summary>
		public static void Device(string what)
		{
			DeviceEvent?.Invoke(what);
		}

		/// <summary>Folder the prefab descriptions are read from; null means "Resources" beside the program.</summary>
		public static string ResourcesRoot { get; set; }

		/// <summary>
		/// Exceptions thrown by the game's messages, coroutines and invokes. As in the engine, they
		/// are logged (to standard error) and the frame goes on; tests can look here.
		/// </summary>
		public static readonly List<Exception> Exceptions = new List<Exception>();

		/// <summary>Destroys every object (sending OnDisable/OnDestroy), forgets loaded assets, sets the clock to 0 and
		/// starts Random's sequence again.</summary>
		public static void Reset()
		{
			Engine.DestroyAll();
			Coroutines.Clear();
			Invokes.Clear();
			Resources.Clear();
			AssetBundle.Clear();
			Time.Reset();
			Random.InitState(0);
			DeviceStart = new DateTime(DateTime.UtcNow.Ticks / TimeSpan.TicksPerSecond * TimeSpan.TicksPerSecond, DateTimeKind.Utc);
			Exceptions.Clear();
		}

		/// <summary>
		/// One frame of dt real seconds: clock, FrameBegin, Start, fixed steps (FixedUpdate, FixedStep,
		/// WaitForFixedUpdate), Update, invokes and coroutines, LateUpdate, destroys, end-of-frame
		/// coroutines, FrameEnd, destroys.
		/// </summary>
		public static void Frame(float dt)
		{
			Time.BeginFrame(dt);
			FrameBegin?.Invoke();
			Engine.RunStarts();
			float step = Time.fixedDeltaTime;
			while (Time.s_FixedTime + step <= Time.s_Time + 1e-7)
			{
				Time.s_FixedTime += step;
				Time.s_InFixedStep = true;
				try
				{
					Engine.RunStarts();
					Engine.Broadcast(Messages.Kind.FixedUpdate);
					FixedStep?.Invoke();
					Coroutines.FixedPhase();
				}
				finally
				{
					Time.s_InFixedStep = false;
				}
			}
			Engine.RunStarts();
			Engine.Broadcast(Messages.Kind.Update);
			Invokes.UpdatePhase();
			Coroutines.UpdatePhase();
			Engine.Broadcast(Messages.Kind.LateUpdate);
			Engine.ProcessDestroys();
			Coroutines.EndOfFramePhase();
			FrameEnd?.Invoke();
			Engine.ProcessDestroys();
			Engine.Compact();
		}

		/// <summary>Frames of dt until the given real seconds have passed (the last one may be shorter).</summary>
		public static void Run(float seconds, float dt = 1f / 30f)
		{
			double left = seconds;
			while (left > 1e-6)
			{
				float step = (float)Math.Min(dt, left);
				Frame(step);
				left -= step;
			}
		}

		/// <summary>OnApplicationPause(paused) to the scripts of active objects.</summary>
		public static void SendApplicationPause(bool paused)
		{
			Engine.SendToAll("OnApplicationPause", new object[] { paused });
		}

		/// <summary>OnApplicationQuit() to the scripts of active objects.</summary>
		public static void SendApplicationQuit()
		{
			Engine.SendToAll("OnApplicationQuit", null);
		}
	}

	internal static class Engine
	{
		static readonly List<GameObject> s_GameObjects = new List<GameObject>();
		static readonly List<MonoBehaviour> s_Behaviours = new List<MonoBehaviour>();
		static readonly List<MonoBehaviour> s_PendingStart = new List<MonoBehaviour>();
		static readonly List<KeyValuePair<Object, double>> s_Destroys = new List<KeyValuePair<Object, double>>();

		internal static void LogError(string message)
		{
			Console.Error.WriteLine("[engine] " + message);
		}

		internal static void LogException(Exception e)
		{
			EngineHost.Exceptions.Add(e);
			Console.Error.WriteLine("[engine] " + e);
		}

		#region Registry

		internal static void Register(GameObject go)
		{
			s_GameObjects.Add(go);
		}

		/// <summary>Live (not asset), not destroyed objects, in creation order.</summary>
		internal static IEnumerable<GameObject> LiveGameObjects()
		{
			foreach (GameObject go in s_GameObjects.ToArray())
				if (!go.m_Asset && !go.m_Destroyed)
					yield return go;
		}

		/// <summary>All objects, asset or live, active or not (Resources.FindObjectsOfTypeAll).</summary>
		internal static IEnumerable<Object> FindAll(Type type)
		{
			foreach (GameObject go in s_GameObjects.ToArray())
			{
				if (go.m_Destroyed)
					continue;
				if (type.IsInstanceOfType(go))
					yield return go;
				foreach (Component c in go.m_Components.ToArray())
					if (!c.m_Destroyed && type.IsInstanceOfType(c))
						yield return c;
			}
		}

		/// <summary>Live GameObjects and components of the type on objects active in the hierarchy.</summary>
		internal static IEnumerable<Object> FindLive(Type type)
		{
			foreach (GameObject go in LiveGameObjects())
			{
				if (!go.activeInHierarchy)
					continue;
				if (type.IsInstanceOfType(go))
					yield return go;
				foreach (Component c in go.m_Components.ToArray())
					if (!c.m_Destroyed && type.IsInstanceOfType(c))
						yield return c;
			}
		}

		internal static void Compact()
		{
			s_GameObjects.RemoveAll(g => g.m_Destroyed);
			s_Behaviours.RemoveAll(b => b.m_Destroyed);
		}

		#endregion

		#region Components and life

		/// <summary>Adds a component (and the ones its RequireComponent asks for); on a live active object it wakes.</summary>
		internal static Component AddComponent(GameObject go, Type type, bool wake)
		{
			if (type == null || !typeof(Component).IsAssignableFrom(type) || type.IsAbstract || type == typeof(Transform))
			{
				LogError("AddComponent: cannot add '" + type + "' to " + go.name);
				return null;
			}
			foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (req.m_Type != null && go.GetComponent(req.m_Type) == null)
					AddComponent(go, req.m_Type, wake);
			Component c = CreateComponent(go, type);
			if (wake && c is MonoBehaviour mb && go.activeInHierarchy)
				AwakeAndEnable(mb);
			return c;
		}

		/// <summary>Makes and attaches a component without any message.</summary>
		internal static Component CreateComponent(GameObject go, Type type)
		{
			Component c = (Component)Activator.CreateInstance(type, true);
			c.m_GameObject = go;
			go.m_Components.Add(c);
			if (!go.m_Asset && c is MonoBehaviour mb)
				s_Behaviours.Add(mb);
			return c;
		}

		/// <summary>Awake once, then OnEnable if enabled and active; Start is then due.</summary>
		internal static void AwakeAndEnable(MonoBehaviour mb)
		{
			if (mb.m_Destroyed)
				return;
			if (!mb.m_Awoken)
			{
				mb.m_Awoken = true;
				Messages.Send(mb, Messages.Kind.Awake);
				if (mb.m_Destroyed)
					return;
			}
			if (mb.m_Enabled && !mb.m_OnEnabled && mb.m_GameObject.activeInHierarchy)
			{
				mb.m_OnEnabled = true;
				Messages.Send(mb, Messages.Kind.OnEnable);
				if (!mb.m_Started && !mb.m_StartPending)
				{
					mb.m_StartPending = true;
					s_PendingStart.Add(mb);
				}
			}
		}

		internal static void Disable(MonoBehaviour mb)
		{
			if (!mb.m_OnEnabled)
				return;
			mb.m_OnEnabled = false;
			Messages.Send(mb, Messages.Kind.OnDisable);
		}

		/// <summary>The object has just become active in the hierarchy: wake it and its active children.</summary>
		internal static void Activate(GameObject go)
		{
			if (!go.activeInHierarchy)
				return;
			foreach (Component c in go.m_Components.ToArray())
			{
				if (c is MonoBehaviour mb && ReferenceEquals(mb.m_GameObject, go))
					AwakeAndEnable(mb);
				if (!go.activeInHierarchy)
					return;
			}
			foreach (Transform child in go.m_Transform.m_Children.ToArray())
				if (ReferenceEquals(child.m_Parent, go.m_Transform) && child.m_GameObject.m_ActiveSelf)
					Activate(child.m_GameObject);
		}

		/// <summary>The object has just become inactive: OnDisable and coroutines stopped, here and below.</summary>
		internal static void Deactivate(GameObject go)
		{
			foreach (Component c in go.m_Components.ToArray())
			{
				if (c is MonoBehaviour mb && !mb.m_Destroyed)
				{
					Disable(mb);
					mb.StopAllCoroutines();
				}
			}
			foreach (Transform child in go.m_Transform.m_Children.ToArray())
				if (child.m_GameObject.m_ActiveSelf && !child.m_GameObject.m_Destroyed)
					Deactivate(child.m_GameObject);
		}

		/// <summary>Start for the scripts enabled since the last call (also those made meanwhile).</summary>
		internal static void RunStarts()
		{
			while (s_PendingStart.Count > 0)
			{
				MonoBehaviour[] batch = s_PendingStart.ToArray();
				s_PendingStart.Clear();
				foreach (MonoBehaviour mb in batch)
				{
					mb.m_StartPending = false;
					if (mb.m_Destroyed || mb.m_Started || !mb.m_OnEnabled)
						continue;
					mb.m_Started = true;
					object r = Messages.Send(mb, Messages.Kind.Start);
					if (r is System.Collections.IEnumerator routine && !mb.m_Destroyed && mb.m_GameObject.activeInHierarchy)
						mb.StartCoroutine(routine);
				}
			}
		}

		/// <summary>FixedUpdate, Update or LateUpdate to every started, enabled script on an active object.</summary>
		internal static void Broadcast(Messages.Kind kind)
		{
			foreach (MonoBehaviour mb in s_Behaviours.ToArray())
				if (mb.m_Started && mb.m_OnEnabled && !mb.m_Destroyed)
					Messages.Send(mb, kind);
		}

		internal static void SendToAll(string method, object[] args)
		{
			foreach (MonoBehaviour mb in s_Behaviours.ToArray())
			{
				if (mb.m_Destroyed || !mb.m_Awoken || !mb.m_GameObject.activeInHierarchy)
					continue;
				MethodInfo m = Messages.FindMethod(mb.GetType(), method, args == null ? 0 : args.Length);
				if (m != null)
					Messages.Call(mb, m, m.GetParameters().Length == 0 ? null : args);
			}
		}

		#endregion

		#region Destroy

		internal static void QueueDestroy(Object obj, float delay)
		{
			if (Object.IsNull(obj))
				return;
			if (obj is GameObject go && go.m_Asset || obj is Component c && c.m_GameObject != null && c.m_GameObject.m_Asset)
			{
				LogError("Destroying assets is not permitted to avoid data loss: " + obj.name);
				return;
			}
			s_Destroys.Add(new KeyValuePair<Object, double>(obj, Time.s_Time + delay));
		}

		/// <summary>The destroys that are due, including those asked for while processing them.</summary>
		internal static void ProcessDestroys()
		{
			for (int pass = 0; pass < 100 && s_Destroys.Count > 0; pass++)
			{
				List<Object> due = new List<Object>();
				for (int i = 0; i < s_Destroys.Count; i++)
				{
					if (s_Destroys[i].Value <= Time.s_Time + 1e-9)
					{
						due.Add(s_Destroys[i].Key);
						s_Destroys.RemoveAt(i--);
					}
				}
				if (due.Count == 0)
					return;
				foreach (Object o in due)
					DestroyNow(o);
			}
		}

		internal static void DestroyNow(Object obj)
		{
			if (Object.IsNull(obj))
				return;
			if (obj is GameObject go)
				DestroyGameObject(go);
			else if (obj is Transform)
				LogError("Can't destroy Transform component of '" + obj.name + "'.");
			else if (obj is Component c)
				DestroyComponent(c);
			else
				obj.m_Destroyed = true;
		}

		static void DestroyComponent(Component c)
		{
			if (c is MonoBehaviour mb)
			{
				if (mb.m_GameObject.activeInHierarchy)
					Disable(mb);
				mb.StopAllCoroutines();
				if (mb.m_Awoken && !mb.m_DestroyCalled)
				{
					mb.m_DestroyCalled = true;
					Messages.Send(mb, Messages.Kind.OnDestroy);
				}
			}
			c.m_Destroyed = true;
			c.m_GameObject.m_Components.Remove(c);
		}

		static void DestroyGameObject(GameObject go)
		{
			if (go.m_Destroyed || go.m_Destroying)
				return;
			bool wasActive = go.activeInHierarchy;
			List<GameObject> all = new List<GameObject>();
			Collect(go, all);
			foreach (GameObject g in all)
				g.m_Destroying = true;
			if (wasActive)
				Deactivate(go);
			foreach (GameObject g in all)
			{
				foreach (Component c in g.m_Components.ToArray())
				{
					if (c is MonoBehaviour mb && mb.m_Awoken && !mb.m_DestroyCalled && !mb.m_Destroyed)
					{
						mb.m_DestroyCalled = true;
						mb.StopAllCoroutines();
						Messages.Send(mb, Messages.Kind.OnDestroy);
					}
				}
			}
			Collect(go, all);
			foreach (GameObject g in all)
			{
				foreach (Component c in g.m_Components)
				{
					if (c is MonoBehaviour mb)
						mb.StopAllCoroutines();
					c.m_Destroyed = true;
				}
				g.m_Destroyed = true;
			}
			go.m_Transform.SetParentRaw(null);
		}

		static void Collect(GameObject go, List<GameObject> list)
		{
			if (!list.Contains(go))
				list.Add(go);
			foreach (Transform child in go.m_Transform.m_Children.ToArray())
				Collect(child.m_GameObject, list);
		}

		/// <summary>Destroys every live root (with messages), then all assets silently.</summary>
		internal static void DestroyAll()
		{
			foreach (GameObject go in s_GameObjects.ToArray())
				if (!go.m_Asset && !go.m_Destroyed && go.m_Transform.m_Parent == null)
					DestroyGameObject(go);
			foreach (GameObject go in s_GameObjects.ToArray())
			{
				foreach (Component c in go.m_Components)
					c.m_Destroyed = true;
				go.m_Destroyed = true;
			}
			s_GameObjects.Clear();
			s_Behaviours.Clear();
			s_PendingStart.Clear();
			s_Destroys.Clear();
		}

		#endregion
	}

	internal static class Messages
	{
		internal enum Kind
		{
			Awake,
			OnEnable,
			Start,
			FixedUpdate,
			Update,
			LateUpdate,
			OnDisable,
			OnDestroy,
			Count,
		}

		const BindingFlags k_Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
		static readonly Dictionary<Type, MethodInfo[]> s_Table = new Dictionary<Type, MethodInfo[]>();
		static readonly Dictionary<(Type, string, int), MethodInfo> s_Methods = new Dictionary<(Type, string, int), MethodInfo>();

		/// <summary>
		/// The most derived instance method of that name (public or not) taking args parameters;
		/// when args is 1, a parameterless one is taken if no one-parameter method exists.
		/// </summary>
		internal static MethodInfo FindMethod(Type type, string name, int args)
		{
			var key = (type, name, args);
			if (s_Methods.TryGetValue(key, out MethodInfo found))
				return found;
			found = Lookup(type, name, args);
			if (found == null && args == 1)
				found = Lookup(type, name, 0);
			s_Methods[key] = found;
			return found;
		}

		static MethodInfo Lookup(Type type, string name, int args)
		{
			for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(k_Flags))
					if (m.Name == name && !m.IsGenericMethodDefinition && m.GetParameters().Length == args)
						return m;
			return null;
		}

		static MethodInfo[] Table(Type type)
		{
			if (!s_Table.TryGetValue(type, out MethodInfo[] table))
			{
				table = new MethodInfo[(int)Kind.Count];
				for (int i = 0; i < table.Length; i++)
					table[i] = FindMethod(type, ((Kind)i).ToString(), 0);
				s_Table[type] = table;
			}
			return table;
		}

		/// <summary>Calls the message if the script has it; returns what it returned.</summary>
		internal static object Send(MonoBehaviour mb, Kind kind)
		{
			MethodInfo[] table = mb.m_Messages ?? (mb.m_Messages = Table(mb.GetType()));
			MethodInfo m = table[(int)kind];
			return m == null ? null : Call(mb, m, null);
		}

		internal static object Call(MonoBehaviour mb, MethodInfo m, object[] args)
		{
			try
			{
				return m.Invoke(mb, args);
			}
			catch (TargetInvocationException e)
			{
				Engine.LogException(e.InnerException ?? e);
				return null;
			}
		}

		/// <summary>Calls the method on every MonoBehaviour of the object (enabled or not).</summary>
		static int Deliver(GameObject go, string name, object value, bool hasValue)
		{
			int count = 0;
			foreach (Component c in go.m_Components.ToArray())
			{
				if (!(c is MonoBehaviour mb) || mb.m_Destroyed)
					continue;
				MethodInfo m = FindMethod(mb.GetType(), name, hasValue ? 1 : 0);
				if (m == null)
					continue;
				ParameterInfo[] ps = m.GetParameters();
				object[] args = null;
				if (ps.Length == 1)
				{
					Type pt = ps[0].ParameterType;
					if (value != null && !pt.IsInstanceOfType(value))
						continue;
					args = new object[] { value ?? (pt.IsValueType ? Activator.CreateInstance(pt) : null) };
				}
				count++;
				Call(mb, m, args);
			}
			return count;
		}

		static void Missing(GameObject go, string name, int count, SendMessageOptions options)
		{
			if (count == 0 && options == SendMessageOptions.RequireReceiver)
				Engine.LogError("SendMessage " + name + " has no receiver! (" + go.name + ")");
		}

		internal static void Send(GameObject go, string name, object value, bool hasValue, SendMessageOptions options)
		{
			if (Object.IsNull(go))
				return;
			Missing(go, name, Deliver(go, name, value, hasValue), options);
		}

		internal static void Broadcast(GameObject go, string name, object value, bool hasValue, SendMessageOptions options)
		{
			if (Object.IsNull(go))
				return;
			Missing(go, name, BroadcastTree(go, name, value, hasValue), options);
		}

		static int BroadcastTree(GameObject go, string name, object value, bool hasValue)
		{
			if (!go.ActiveChain())
				return 0;
			int count = Deliver(go, name, value, hasValue);
			foreach (Transform child in go.m_Transform.m_Children.ToArray())
				count += BroadcastTree(child.m_GameObject, name, value, hasValue);
			return count;
		}

		internal static void Upwards(GameObject go, string name, object value, bool hasValue, SendMessageOptions options)
		{
			if (Object.IsNull(go))
				return;
			int count = 0;
			for (Transform t = go.m_Transform; t != null; t = t.m_Parent)
				count += Deliver(t.m_GameObject, name, value, hasValue);
			Missing(go, name, count, options);
		}
	}
}
