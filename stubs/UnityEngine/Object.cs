// Stand-in for Unity's Object, Component, Behaviour and MonoBehaviour, not Unity itself.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum HideFlags { None = 0, HideInHierarchy = 1, HideInInspector = 2, DontSaveInEditor = 4, NotEditable = 8, DontSaveInBuild = 16, DontUnloadUnusedAsset = 32, DontSave = 52, HideAndDontSave = 61 }

	public class Object
	{
		static int s_NextId;
		[NonSerialized] internal bool m_Destroyed;
		[NonSerialized] readonly int m_InstanceId = ++s_NextId;
		[NonSerialized] string m_Name = "";
		public HideFlags hideFlags;

		public virtual string name { get => m_Name; set => m_Name = value; }
		public int GetInstanceID() => m_InstanceId;
		public override string ToString() => name + " (" + GetType().FullName + ")";
		public override bool Equals(object other) => other is Object o ? this == o : (other == null && IsNull(this));
		public override int GetHashCode() => m_InstanceId;

		static bool IsNull(Object o) => (object)o == null || o.m_Destroyed;
		public static bool operator ==(Object x, Object y)
		{
			bool xn = IsNull(x), yn = IsNull(y);
			if (xn || yn) return xn && yn;
			return ReferenceEquals(x, y);
		}
		public static bool operator !=(Object x, Object y) => !(x == y);
		public static implicit operator bool(Object exists) => !IsNull(exists);

		public static void Destroy(Object obj) => Engine.ScheduleDestroy(obj, 0f);
		public static void Destroy(Object obj, float t) => Engine.ScheduleDestroy(obj, t);
		public static void DestroyImmediate(Object obj) => Engine.DestroyNow(obj);
		public static void DestroyImmediate(Object obj, bool allowDestroyingAssets) => Engine.DestroyNow(obj);
		public static void DestroyObject(Object obj) => Destroy(obj);
		public static void DontDestroyOnLoad(Object target) { }

		public static T Instantiate<T>(T original) where T : Object => (T)Cloner.Instantiate(original, null, false, default, default, false);
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => (T)Cloner.Instantiate(original, null, true, position, rotation, false);
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object => (T)Cloner.Instantiate(original, parent, true, position, rotation, false);
		public static T Instantiate<T>(T original, Transform parent) where T : Object => (T)Cloner.Instantiate(original, parent, false, default, default, false);
		public static T Instantiate<T>(T original, Transform parent, bool instantiateInWorldSpace) where T : Object => (T)Cloner.Instantiate(original, parent, false, default, default, instantiateInWorldSpace);
		public static Object Instantiate(Object original) => Cloner.Instantiate(original, null, false, default, default, false);
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => Cloner.Instantiate(original, null, true, position, rotation, false);
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation, Transform parent) => Cloner.Instantiate(original, parent, true, position, rotation, false);
		public static Object Instantiate(Object original, Transform parent) => Cloner.Instantiate(original, parent, false, default, default, false);

		// A plain copy for non-scene objects (materials, textures, ...).
		internal virtual Object CloneAsset()
		{
			Object o = (Object)MemberwiseClone();
			o.GetType().GetField("m_InstanceId", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(o, ++s_NextId);
			return o;
		}

		public static T FindObjectOfType<T>() where T : Object => (T)FindObjectOfType(typeof(T));
		public static Object FindObjectOfType(Type type)
		{
			foreach (Object o in Engine.Find(type, false)) return o;
			return null;
		}
		public static T[] FindObjectsOfType<T>() where T : Object
		{
			List<T> r = new List<T>();
			foreach (Object o in Engine.Find(typeof(T), false)) r.Add((T)o);
			return r.ToArray();
		}
		public static T[] FindObjectsOfType<T>(bool includeInactive) where T : Object
		{
			List<T> r = new List<T>();
			foreach (Object o in Engine.Find(typeof(T), includeInactive)) r.Add((T)o);
			return r.ToArray();
		}
		public static Object[] FindObjectsOfType(Type type) => Engine.FindArray(type, false);
		public static Object[] FindObjectsOfType(Type type, bool includeInactive) => Engine.FindArray(type, includeInactive);
	}

	public class Component : Object
	{
		[NonSerialized] internal GameObject m_GameObject;
		public GameObject gameObject => m_GameObject;
		public Transform transform => m_GameObject.transform;
		public string tag { get => m_GameObject.tag; set => m_GameObject.tag = value; }
		public override string name { get => m_GameObject.name; set => m_GameObject.name = value; }
		public bool CompareTag(string tag) => m_GameObject.CompareTag(tag);

		public T GetComponent<T>() => m_GameObject.GetComponent<T>();
		public Component GetComponent(Type type) => m_GameObject.GetComponent(type);
		public Component GetComponent(string type) => m_GameObject.GetComponent(type);
		public bool TryGetComponent<T>(out T component) => m_GameObject.TryGetComponent(out component);
		public T[] GetComponents<T>() => m_GameObject.GetComponents<T>();
		public void GetComponents<T>(List<T> results) => m_GameObject.GetComponents(results);
		public Component[] GetComponents(Type type) => m_GameObject.GetComponents(type);
		public T GetComponentInChildren<T>() => m_GameObject.GetComponentInChildren<T>(false);
		public T GetComponentInChildren<T>(bool includeInactive) => m_GameObject.GetComponentInChildren<T>(includeInactive);
		public Component GetComponentInChildren(Type t) => m_GameObject.GetComponentInChildren(t, false);
		public Component GetComponentInChildren(Type t, bool includeInactive) => m_GameObject.GetComponentInChildren(t, includeInactive);
		public T[] GetComponentsInChildren<T>() => m_GameObject.GetComponentsInChildren<T>(false);
		public T[] GetComponentsInChildren<T>(bool includeInactive) => m_GameObject.GetComponentsInChildren<T>(includeInactive);
		public Component[] GetComponentsInChildren(Type t, bool includeInactive = false) => m_GameObject.GetComponentsInChildren(t, includeInactive);
		public T GetComponentInParent<T>() => m_GameObject.GetComponentInParent<T>();
		public T GetComponentInParent<T>(bool includeInactive) => m_GameObject.GetComponentInParent<T>(includeInactive);
		public T[] GetComponentsInParent<T>(bool includeInactive = false) => m_GameObject.GetComponentsInParent<T>(includeInactive);
		public void SendMessage(string methodName) => m_GameObject.SendMessage(methodName);
		public void SendMessage(string methodName, object value) => m_GameObject.SendMessage(methodName, value);
		public void SendMessage(string methodName, SendMessageOptions options) => m_GameObject.SendMessage(methodName, null, options);
		public void SendMessage(string methodName, object value, SendMessageOptions options) => m_GameObject.SendMessage(methodName, value, options);
		public void BroadcastMessage(string methodName) => m_GameObject.BroadcastMessage(methodName);
		public void BroadcastMessage(string methodName, object value) => m_GameObject.BroadcastMessage(methodName, value);
	}

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public class Behaviour : Component
	{
		[NonSerialized] internal bool m_Enabled = true;
		public bool enabled
		{
			get => m_Enabled;
			set
			{
				if (m_Enabled == value) return;
				m_Enabled = value;
				if (this is MonoBehaviour mb) Engine.EnabledChanged(mb);
			}
		}
		public bool isActiveAndEnabled => m_Enabled && !m_Destroyed && m_GameObject != null && m_GameObject.activeInHierarchy;
	}

	public class MonoBehaviour : Behaviour
	{
		[NonSerialized] internal bool m_Awoken, m_Started, m_OnEnableCalled;
		public bool useGUILayout = true;
		public static void print(object message) => Debug.Log(message);
	}
}
