// Stand-in for the engine's GameObject: a named node with a Transform and components, an active
// state (its own and in the hierarchy), a tag and a layer; it finds objects by name, path and tag
// and delivers messages by name to its MonoBehaviours.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum SendMessageOptions
	{
		RequireReceiver = 0,
		DontRequireReceiver = 1,
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> m_Components = new List<Component>();
		internal Transform m_Transform;
		internal bool m_ActiveSelf = true;
		internal bool m_Asset;
		internal bool m_DontDestroy;
		internal bool m_Destroying;
		string m_Tag = "Untagged";

		public GameObject() : this("New Game Object", false)
		{
		}

		public GameObject(string name) : this(name, false)
		{
		}

		/// <summary>asset: part of a loaded prefab or bundle asset, which gets no messages and is not found.</summary>
		internal GameObject(string name, bool asset)
		{
			this.name = name;
			m_Asset = asset;
			m_Transform = new Transform();
			m_Transform.m_GameObject = this;
			m_Components.Add(m_Transform);
			Engine.Register(this);
		}

		public Transform transform
		{
			get { return m_Transform; }
		}

		public GameObject gameObject
		{
			get { return this; }
		}

		public string tag
		{
			get { return m_Tag; }
			// Any string is stored in this stub. Unity throws a UnityException when a tag that is
			// not in the project's tag list is assigned.
			set { m_Tag = value; }
		}

		/// <summary>
		/// Any int is kept in this stub. Unity accepts only layers 0 to 31 and reports an error for
		/// other values.
		/// </summary>
		public int layer { get; set; }

		public bool CompareTag(string tag)
		{
			return m_Tag == tag;
		}

		#region Active state

		public bool activeSelf
		{
			get { return m_ActiveSelf; }
		}

		/// <summary>Active itself and all its parents; always false for prefab assets.</summary>
		public bool activeInHierarchy
		{
			get { return !m_Asset && !m_Destroyed && !m_Destroying && ActiveChain(); }
		}

		/// <summary>activeSelf of this object and all its parents (asset or not).</summary>
		internal bool ActiveChain()
		{
			for (Transform t = m_Transform; t != null; t = t.m_Parent)
				if (!t.m_GameObject.m_ActiveSelf)
					return false;
			return true;
		}

		public void SetActive(bool value)
		{
			if (m_ActiveSelf == value || m_Destroyed)
				return;
			if (value)
			{
				m_ActiveSelf = true;
				Engine.Activate(this);
			}
			else
			{
				bool was = activeInHierarchy;
				m_ActiveSelf = false;
				if (was)
					Engine.Deactivate(this);
			}
		}

		#endregion

		#region Components

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		public Component AddComponent(Type componentType)
		{
			return Engine.AddComponent(this, componentType, true);
		}

		public Component GetComponent(Type type)
		{
			foreach (Component c in m_Components)
				if (!c.m_Destroyed && type.IsInstanceOfType(c))
					return c;
			return null;
		}

		public T GetComponent<T>()
		{
			return (T)(object)GetComponent(typeof(T));
		}

		public T[] GetComponents<T>()
		{
			List<T> list = new List<T>();
			Collect(this, typeof(T), list, false, false);
			return list.ToArray();
		}

		public T GetComponentInChildren<T>()
		{
			return GetComponentInChildren<T>(false);
		}

		public T GetComponentInChildren<T>(bool includeInactive)
		{
			return (T)(object)FindInChildren(this, typeof(T), includeInactive);
		}

		public T[] GetComponentsInChildren<T>()
		{
			return GetComponentsInChildren<T>(false);
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			List<T> list = new List<T>();
			Collect(this, typeof(T), list, true, includeInactive);
			return list.ToArray();
		}

		/// <summary>Searches this object then its parents, skipping inactive ones, as the engine does.</summary>
		public T GetComponentInParent<T>()
		{
			for (Transform t = m_Transform; t != null; t = t.m_Parent)
			{
				GameObject go = t.m_GameObject;
				if (!go.ActiveChain())
					continue;
				Component c = go.GetComponent(typeof(T));
				if (c != null)
					return (T)(object)c;
			}
			return default(T);
		}

		static Component FindInChildren(GameObject go, Type type, bool includeInactive)
		{
			if (!includeInactive && !go.ActiveChain())
				return null;
			Component c = go.GetComponent(type);
			if (c != null)
				return c;
			foreach (Transform child in go.m_Transform.m_Children)
			{
				c = FindInChildren(child.m_GameObject, type, includeInactive);
				if (c != null)
					return c;
			}
			return null;
		}

		static void Collect<T>(GameObject go, Type type, List<T> list, bool recurse, bool includeInactive)
		{
			if (recurse && !includeInactive && !go.ActiveChain())
				return;
			foreach (Component c in go.m_Components)
				if (!c.m_Destroyed && type.IsInstanceOfType(c))
					list.Add((T)(object)c);
			if (recurse)
				foreach (Transform child in go.m_Transform.m_Children)
					Collect(child.m_GameObject, type, list, true, includeInactive);
		}

		#endregion

		#region Messages

		public void SendMessage(string methodName)
		{
			Messages.Send(this, methodName, null, false, SendMessageOptions.RequireReceiver);
		}

		public void SendMessage(string methodName, object value)
		{
			Messages.Send(this, methodName, value, true, SendMessageOptions.RequireReceiver);
		}

		public void SendMessage(string methodName, SendMessageOptions options)
		{
			Messages.Send(this, methodName, null, false, options);
		}

		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			Messages.Send(this, methodName, value, true, options);
		}

		public void BroadcastMessage(string methodName)
		{
			Messages.Broadcast(this, methodName, null, false, SendMessageOptions.RequireReceiver);
		}

		public void BroadcastMessage(string methodName, object parameter)
		{
			Messages.Broadcast(this, methodName, parameter, true, SendMessageOptions.RequireReceiver);
		}

		public void BroadcastMessage(string methodName, object parameter, SendMessageOptions options)
		{
			Messages.Broadcast(this, methodName, parameter, true, options);
		}

		public void SendMessageUpwards(string methodName)
		{
			Messages.Upwards(this, methodName, null, false, SendMessageOptions.RequireReceiver);
		}

		public void SendMessageUpwards(string methodName, object value)
		{
			Messages.Upwards(this, methodName, value, true, SendMessageOptions.RequireReceiver);
		}

		public void SendMessageUpwards(string methodName, object value, SendMessageOptions options)
		{
			Messages.Upwards(this, methodName, value, true, options);
		}

		#endregion

		#region Find

		/// <summary>
		/// An active live object by name, or by path "a/b/c" (a leading '/' means a root object).
		/// </summary>
		public static GameObject Find(string name)
		{
			if (name == null)
				return null;
			string[] parts = name.Split('/');
			bool fromRoot = name.StartsWith("/");
			foreach (GameObject go in Engine.LiveGameObjects())
			{
				if (!go.activeInHierarchy || go.name != parts[parts.Length - 1])
					continue;
				if (parts.Length == 1 || MatchesPath(go, parts, fromRoot))
					return go;
			}
			return null;
		}

		static bool MatchesPath(GameObject go, string[] parts, bool fromRoot)
		{
			Transform t = go.m_Transform;
			int first = fromRoot ? 1 : 0;
			for (int i = parts.Length - 1; i >= first; i--)
			{
				if (t == null || t.m_GameObject.name != parts[i])
					return false;
				if (i > first)
					t = t.m_Parent;
			}
			return !fromRoot || t.m_Parent == null;
		}

		public static GameObject FindGameObjectWithTag(string tag)
		{
			// In this stub a tag that is not defined gives null here and an empty array below.
			// Unity throws a UnityException for a tag that is not in the tag list.
			foreach (GameObject go in Engine.LiveGameObjects())
				if (go.activeInHierarchy && go.m_Tag == tag)
					return go;
			return null;
		}

		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			List<GameObject> list = new List<GameObject>();
			foreach (GameObject go in Engine.LiveGameObjects())
				if (go.activeInHierarchy && go.m_Tag == tag)
					list.Add(go);
			return list.ToArray();
		}

		#endregion
	}
}
