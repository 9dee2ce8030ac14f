// Stand-in for Unity's UnityEngine.Events (UnityAction, UnityEvent) and an empty UnityEngine.SceneManagement, not Unity itself.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
	public delegate void UnityAction();
	public delegate void UnityAction<T0>(T0 arg0);

	[Serializable]
	public abstract class UnityEventBase
	{
		/// <summary>
		/// Only listeners added in code are kept, invoked and cloned; Unity's UnityEvent also
		/// invokes persistent listeners set in the inspector.
		/// </summary>
		[NonSerialized] internal List<Delegate> m_Calls = new List<Delegate>();
		internal UnityEventBase CloneWith(Func<Delegate, Delegate> retarget)
		{
			UnityEventBase e = (UnityEventBase)MemberwiseClone();
			e.m_Calls = new List<Delegate>();
			foreach (Delegate d in m_Calls) e.m_Calls.Add(retarget(d));
			return e;
		}
		protected void AddCall(Delegate d) { if (d != null) m_Calls.Add(d); }
	}

	[Serializable]
	public class UnityEvent : UnityEventBase
	{
		public void AddListener(UnityAction call) => AddCall(call);
		public void Invoke() { foreach (Delegate d in m_Calls.ToArray()) ((UnityAction)d)(); }
	}

	[Serializable]
	public class UnityEvent<T0> : UnityEventBase
	{
		public void AddListener(UnityAction<T0> call) => AddCall(call);
		public void Invoke(T0 arg0) { foreach (Delegate d in m_Calls.ToArray()) ((UnityAction<T0>)d)(arg0); }
	}
}

namespace UnityEngine.SceneManagement
{
	internal static class SceneManager { }
}
