// Stand-in for Unity's GameObject, not Unity itself.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		[NonSerialized] internal readonly List<Component> m_Components = new List<Component>();
		[NonSerialized] internal Transform m_Transform;
		[NonSerialized] internal bool m_ActiveSelf = true;
		/// <summary>
		/// A plain field that takes any string, while Unity's tag setter throws for a tag that is
		/// not defined.
		/// </summary>
		public string tag = "Untagged";
		public int layer;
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
		/// <summary>
		/// A tag that is not defined just finds nothing here; Unity throws a UnityException
		/// instead.
		/// </summary>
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
		public T[] GetComponents<T>()
		{
			List<T> r = new List<T>();
			foreach (Component c in m_Components)
				if (c is T t && !c.m_Destroyed) r.Add(t);
			return r.ToArray();
		}

		public T GetComponentInChildren<T>() => GetComponentInChildren<T>(false);
		public T GetComponentInChildren<T>(bool includeInactive)
		{
			foreach (T t in Walk<T>(this, includeInactive)) return t;
			return default;
		}
		static IEnumerable<T> Walk<T>(GameObject g, bool includeInactive)
		{
			if (!includeInactive && !g.activeInHierarchy) yield break;
			foreach (Component c in g.m_Components.ToArray())
				if (c is T t && !c.m_Destroyed) yield return t;
			foreach (Transform child in g.m_Transform.m_Children.ToArray())
				foreach (T t in Walk<T>(child.m_GameObject, includeInactive)) yield return t;
		}
	}
}
