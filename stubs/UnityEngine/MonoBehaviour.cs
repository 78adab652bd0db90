// Stand-in for the engine's MonoBehaviour: the base of the game's scripts. The engine sends it its
// messages by name (Awake, OnEnable, Start, FixedUpdate, Update, LateUpdate, OnDisable, OnDestroy,
// OnApplicationPause, OnApplicationQuit), runs its coroutines and its Invoke calls.
using System.Collections;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		internal bool m_Awoken;
		internal bool m_OnEnabled;
		internal bool m_Started;
		internal bool m_StartPending;
		internal bool m_DestroyCalled;
		internal System.Collections.Generic.List<Coroutine> m_Coroutines;
		internal System.Reflection.MethodInfo[] m_Messages;

		#region Coroutines

		/// <summary>Runs the routine up to its first yield now; null if the object is inactive.</summary>
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			return Coroutines.Start(this, routine, null);
		}

		public Coroutine StartCoroutine(string methodName)
		{
			return Coroutines.Start(this, methodName, null, false);
		}

		public Coroutine StartCoroutine(string methodName, object value)
		{
			return Coroutines.Start(this, methodName, value, true);
		}

		/// <summary>Stops the coroutine running this very enumerator instance, if any.</summary>
		public void StopCoroutine(IEnumerator routine)
		{
			Coroutines.Stop(this, c => ReferenceEquals(c.m_Routine, routine));
		}

		public void StopCoroutine(Coroutine routine)
		{
			Coroutines.Stop(this, c => ReferenceEquals(c, routine));
		}

		/// <summary>Stops the coroutines started on this behaviour by StartCoroutine(methodName).</summary>
		public void StopCoroutine(string methodName)
		{
			Coroutines.Stop(this, c => c.m_Method == methodName);
		}

		public void StopAllCoroutines()
		{
			Coroutines.Stop(this, c => true);
		}

		#endregion

		#region Invoke

		/// <summary>Calls the parameterless method after time game seconds (also on a disabled behaviour).</summary>
		public void Invoke(string methodName, float time)
		{
			Invokes.Add(this, methodName, time, -1f);
		}

		public void InvokeRepeating(string methodName, float time, float repeatRate)
		{
			Invokes.Add(this, methodName, time, repeatRate);
		}

		public void CancelInvoke()
		{
			Invokes.Cancel(this, null);
		}

		public void CancelInvoke(string methodName)
		{
			Invokes.Cancel(this, methodName);
		}

		public bool IsInvoking()
		{
			return Invokes.IsInvoking(this, null);
		}

		public bool IsInvoking(string methodName)
		{
			return Invokes.IsInvoking(this, methodName);
		}

		#endregion
	}
}
