// Stand-in for Unity's GameObject, not Unity itself.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		[NonSerialized] internal readonly List<Component> m_Components = new List<Component>();
		[NonSerialized] internal Transform m_Transform;
		[NonSerialized] internal bool m_ActiveSelf = true;
		public string tag = "Untagged";
		public int layer;
		public bool isStatic;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name) : this(name, Type.EmptyTypes) { }
		public GameObject(string name, params Type[] components)
		{
			this.name = name;
			bool rect = Array.IndexOf(components, typeof(RectTransform)) >= 0;
			m_Transform = rect ? new RectTransform() : new Transform();
			m_Transform.m_GameObject = this;
			m_Components.Add(m_Transform);
			Engine.Register(this);
			foreach (Type t in components)
				if (!typeof(Transform).IsAssignableFrom(t)) AddComponent(t);
		}
		internal GameObject(string name, bool rect)
		{
			this.name = name;
			m_Transform = rect ? new RectTransform() : new Transform();
			m_Transform.m_GameObject = this;
			m_Components.Add(m_Transform);
			Engine.Register(this);
		}

		public Transform transform => m_Transform;
		public GameObject gameObject => this;
		public bool activeSelf => m_ActiveSelf;
		public bool activeInHierarchy
		{
			get
			{
				for (Transform t = m_Transform; t != null; t = t.m_Parent)
					if (!t.m_GameObject.m_ActiveSelf) return false;
				return !m_Destroyed;
			}
		}
		[Obsolete] public bool active { get => activeInHierarchy; set => SetActive(value); }
		public bool CompareTag(string tag) => this.tag == tag;

		public void SetActive(bool value)
		{
			if (m_ActiveSelf == value || m_Destroyed) return;
			bool was = activeInHierarchy;
			m_ActiveSelf = value;
			Engine.HierarchyActivityChanged(this, was);
		}

		public static GameObject Find(string name)
		{
			if (name == null) return null;
			string[] path = name.Trim('/').Split('/');
			foreach (GameObject g in Engine.Objects())
			{
				if (g.m_Destroyed || !g.activeInHierarchy || g.name != path[path.Length - 1]) continue;
				Transform t = g.m_Transform;
				int i = path.Length - 2;
				for (; i >= 0; i--)
				{
					t = t.m_Parent;
					if (t == null || t.name != path[i]) break;
				}
				if (i < 0 && (!name.StartsWith("/") || t.m_Parent == null)) return g;
			}
			return null;
		}
		public static GameObject FindWithTag(string tag) => FindGameObjectWithTag(tag);
		public static GameObject FindGameObjectWithTag(string tag)
		{
			foreach (GameObject g in Engine.Objects())
				if (!g.m_Destroyed && g.tag == tag && g.activeInHierarchy) return g;
			return null;
		}
		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			List<GameObject> r = new List<GameObject>();
			foreach (GameObject g in Engine.Objects())
				if (!g.m_Destroyed && g.tag == tag && g.activeInHierarchy) r.Add(g);
			return r.ToArray();
		}

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
		public Component AddComponent(Type componentType) => Engine.AddComponent(this, componentType, true);

		public T GetComponent<T>()
		{
			foreach (Component c in m_Components)
				if (c is T t && !c.m_Destroyed) return t;
			return default;
		}
		public Component GetComponent(Type type)
		{
			foreach (Component c in m_Components)
				if (type.IsInstanceOfType(c) && !c.m_Destroyed) return c;
			return null;
		}
		public Component GetComponent(string type)
		{
			foreach (Component c in m_Components)
				if (c.GetType().Name == type && !c.m_Destroyed) return c;
			return null;
		}
		public bool TryGetComponent<T>(out T component) { component = GetComponent<T>(); return component != null; }
		public T[] GetComponents<T>()
		{
			List<T> r = new List<T>();
			GetComponents(r);
			return r.ToArray();
		}
		public void GetComponents<T>(List<T> results)
		{
			results.Clear();
			foreach (Component c in m_Components)
				if (c is T t && !c.m_Destroyed) results.Add(t);
		}
		public Component[] GetComponents(Type type)
		{
			List<Component> r = new List<Component>();
			foreach (Component c in m_Components)
				if (type.IsInstanceOfType(c) && !c.m_Destroyed) r.Add(c);
			Component[] a = (Component[])Array.CreateInstance(typeof(Component).IsAssignableFrom(type) ? type : typeof(Component), r.Count);
			r.CopyTo(a);
			return a;
		}

		public T GetComponentInChildren<T>() => GetComponentInChildren<T>(false);
		public T GetComponentInChildren<T>(bool includeInactive)
		{
			foreach (T t in Walk<T>(this, includeInactive)) return t;
			return default;
		}
		public Component GetComponentInChildren(Type type, bool includeInactive = false)
		{
			foreach (Component c in Walk<Component>(this, includeInactive))
				if (type.IsInstanceOfType(c)) return c;
			return null;
		}
		public T[] GetComponentsInChildren<T>() => GetComponentsInChildren<T>(false);
		public T[] GetComponentsInChildren<T>(bool includeInactive) => new List<T>(Walk<T>(this, includeInactive)).ToArray();
		public void GetComponentsInChildren<T>(bool includeInactive, List<T> result) { result.Clear(); result.AddRange(Walk<T>(this, includeInactive)); }
		public Component[] GetComponentsInChildren(Type type, bool includeInactive = false)
		{
			List<Component> r = new List<Component>();
			foreach (Component c in Walk<Component>(this, includeInactive))
				if (type.IsInstanceOfType(c)) r.Add(c);
			return r.ToArray();
		}
		static IEnumerable<T> Walk<T>(GameObject g, bool includeInactive)
		{
			if (!includeInactive && !g.activeInHierarchy) yield break;
			foreach (Component c in g.m_Components.ToArray())
				if (c is T t && !c.m_Destroyed) yield return t;
			foreach (Transform child in g.m_Transform.m_Children.ToArray())
				foreach (T t in Walk<T>(child.m_GameObject, includeInactive)) yield return t;
		}
		public T GetComponentInParent<T>() => GetComponentInParent<T>(false);
		public T GetComponentInParent<T>(bool includeInactive)
		{
			for (Transform p = m_Transform; p != null; p = p.m_Parent)
			{
				if (!includeInactive && !p.m_GameObject.activeInHierarchy) continue;
				T t = p.m_GameObject.GetComponent<T>();
				if (t != null) return t;
			}
			return default;
		}
		public T[] GetComponentsInParent<T>(bool includeInactive = false)
		{
			List<T> r = new List<T>();
			for (Transform p = m_Transform; p != null; p = p.m_Parent)
				if (includeInactive || p.m_GameObject.activeInHierarchy) r.AddRange(p.m_GameObject.GetComponents<T>());
			return r.ToArray();
		}

		public void SendMessage(string methodName) => SendMessage(methodName, null, SendMessageOptions.RequireReceiver);
		public void SendMessage(string methodName, object value) => SendMessage(methodName, value, SendMessageOptions.RequireReceiver);
		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			bool found = false;
			foreach (Component c in m_Components.ToArray())
			{
				if (!(c is MonoBehaviour mb) || c.m_Destroyed) continue;
				for (Type t = c.GetType(); t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				{
					foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						if (m.Name != methodName) continue;
						int n = m.GetParameters().Length;
						if (n > 1) continue;
						found = true;
						Engine.Invoke(mb, m, n == 1 ? new[] { value } : null);
						goto next;
					}
				}
				next:;
			}
			if (!found && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}
		public void BroadcastMessage(string methodName) => BroadcastMessage(methodName, null);
		public void BroadcastMessage(string methodName, object value)
		{
			SendMessage(methodName, value, SendMessageOptions.DontRequireReceiver);
			foreach (Transform child in m_Transform.m_Children.ToArray()) child.m_GameObject.BroadcastMessage(methodName, value);
		}
	}
}
