// Stand-in for Unity's UnityEngine.Events (UnityAction, UnityEvent) and an empty UnityEngine.SceneManagement, not Unity itself.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
	public delegate void UnityAction();
	public delegate void UnityAction<T0>(T0 arg0);
	public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

	[Serializable]
	public abstract class UnityEventBase
	{
		[NonSerialized] internal List<Delegate> m_Calls = new List<Delegate>();
		public void RemoveAllListeners() => m_Calls.Clear();
		public int GetPersistentEventCount() => 0;
		internal UnityEventBase CloneWith(Func<Delegate, Delegate> retarget)
		{
			UnityEventBase e = (UnityEventBase)MemberwiseClone();
			e.m_Calls = new List<Delegate>();
			foreach (Delegate d in m_Calls) e.m_Calls.Add(retarget(d));
			return e;
		}
		protected void AddCall(Delegate d) { if (d != null) m_Calls.Add(d); }
		protected void RemoveCall(Delegate d) { int i = m_Calls.LastIndexOf(d); if (i >= 0) m_Calls.RemoveAt(i); }
	}

	[Serializable]
	public class UnityEvent : UnityEventBase
	{
		public void AddListener(UnityAction call) => AddCall(call);
		public void RemoveListener(UnityAction call) => RemoveCall(call);
		public void Invoke() { foreach (Delegate d in m_Calls.ToArray()) ((UnityAction)d)(); }
	}

	[Serializable]
	public class UnityEvent<T0> : UnityEventBase
	{
		public void AddListener(UnityAction<T0> call) => AddCall(call);
		public void RemoveListener(UnityAction<T0> call) => RemoveCall(call);
		public void Invoke(T0 arg0) { foreach (Delegate d in m_Calls.ToArray()) ((UnityAction<T0>)d)(arg0); }
	}

	[Serializable]
	public class UnityEvent<T0, T1> : UnityEventBase
	{
		public void AddListener(UnityAction<T0, T1> call) => AddCall(call);
		public void RemoveListener(UnityAction<T0, T1> call) => RemoveCall(call);
		public void Invoke(T0 arg0, T1 arg1) { foreach (Delegate d in m_Calls.ToArray()) ((UnityAction<T0, T1>)d)(arg0, arg1); }
	}
}

namespace UnityEngine.SceneManagement
{
	internal static class SceneManagementStandIn { }
}
