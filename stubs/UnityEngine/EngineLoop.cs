// Stand-in for Unity's player loop and object registry (EngineLoop is the host API), not Unity itself.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	public static class EngineLoop
	{
		public static float FrameStep = 0.02f;
		public static bool Quit;
		public static void BeginScene() => Engine.s_Loading = true;
		public static void EndScene() => Engine.EndScene();
		public static void Frame() => Engine.Frame();
		public static void Run(int frames) { for (int i = 0; i < frames && !Quit; i++) Engine.Frame(); }
		public static void Reset() => Engine.Reset();
	}

	internal static class Engine
	{
		enum Msg { Awake, OnEnable, Start, Update, LateUpdate, FixedUpdate, OnGUI, OnDisable, OnDestroy, OnApplicationQuit, Count }

		internal static bool s_Loading;
		static readonly List<GameObject> s_Objects = new List<GameObject>();
		static readonly List<MonoBehaviour> s_Behaviours = new List<MonoBehaviour>();
		static readonly List<Animation> s_Animations = new List<Animation>();
		static readonly List<(Object obj, float time)> s_PendingDestroy = new List<(Object, float)>();
		static readonly Dictionary<Type, MethodInfo[]> s_Messages = new Dictionary<Type, MethodInfo[]>();
		static readonly HashSet<string> s_Logged = new HashSet<string>();
		static float s_FixedAccumulator;
		static bool s_Dirty;

		internal static void Register(GameObject g) => s_Objects.Add(g);
		internal static IEnumerable<GameObject> Objects() => s_Objects.ToArray();

		internal static IEnumerable<Object> Find(Type type, bool includeInactive)
		{
			foreach (GameObject g in s_Objects.ToArray())
			{
				if (g.m_Destroyed || (!includeInactive && !g.activeInHierarchy)) continue;
				if (type.IsInstanceOfType(g)) yield return g;
				foreach (Component c in g.m_Components.ToArray())
					if (!c.m_Destroyed && type.IsInstanceOfType(c)) yield return c;
			}
		}

		// Typed like Unity's: an Object[] whose runtime type is type[].
		internal static Object[] FindArray(Type type, bool includeInactive)
		{
			List<Object> list = new List<Object>(Find(type, includeInactive));
			Object[] r = (Object[])Array.CreateInstance(typeof(Object).IsAssignableFrom(type) ? type : typeof(Object), list.Count);
			for (int i = 0; i < r.Length; i++) r[i] = list[i];
			return r;
		}

		static MethodInfo[] Messages(Type type)
		{
			if (s_Messages.TryGetValue(type, out MethodInfo[] r)) return r;
			r = new MethodInfo[(int)Msg.Count];
			for (int i = 0; i < r.Length; i++)
			{
				string n = ((Msg)i).ToString();
				for (Type t = type; t != null && t != typeof(MonoBehaviour) && r[i] == null; t = t.BaseType)
					foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (m.Name == n && m.GetParameters().Length == 0 && !m.IsAbstract) { r[i] = m; break; }
			}
			s_Messages[type] = r;
			return r;
		}

		static void Call(MonoBehaviour b, Msg msg)
		{
			MethodInfo m = Messages(b.GetType())[(int)msg];
			if (m != null) Invoke(b, m, null);
		}

		internal static void Invoke(MonoBehaviour b, MethodInfo m, object[] args)
		{
			try { m.Invoke(b, args); }
			catch (TargetInvocationException e) { LogException(e.InnerException ?? e, b, m.Name); }
			catch (Exception e) { LogException(e, b, m.Name); }
		}

		// One line per distinct (behaviour type, method, exception type, message).
		internal static void LogException(Exception e, MonoBehaviour b, string method)
		{
			string key = b.GetType().Name + "." + method + ": " + e.GetType().Name + ": " + e.Message;
			// Each distinct behaviour type, method, exception type and message is printed once to
			// the console, until Reset clears the set; Unity logs every thrown exception each time
			// it happens.
			if (s_Logged.Add(key)) Console.WriteLine(e.GetType().FullName + ": " + e.Message + " (in " + b.GetType().Name + "." + method + ")");
		}

		internal static Component AddComponent(GameObject g, Type type, bool lifecycle)
		{
			if (g.m_Destroyed) return null;
			if (typeof(Transform).IsAssignableFrom(type))
			{
				if (type == typeof(RectTransform) && !(g.m_Transform is RectTransform)) return ReplaceTransform(g);
				return null;
			}
			Component c = Create(g, type);
			if (lifecycle && c is MonoBehaviour mb && !s_Loading && g.activeInHierarchy)
			{
				mb.m_Awoken = true;
				Call(mb, Msg.Awake);
				if (mb.m_Enabled && !mb.m_Destroyed && !mb.m_OnEnableCalled && g.activeInHierarchy)
				{
					mb.m_OnEnableCalled = true;
					Call(mb, Msg.OnEnable);
				}
			}
			return c;
		}

		internal static Component Create(GameObject g, Type type)
		{
			Component c = (Component)RuntimeHelpers.GetUninitializedObject(type);
			c.m_GameObject = g;
			g.m_Components.Add(c);
			if (c is MonoBehaviour mb) s_Behaviours.Add(mb);
			else if (c is Animation an) s_Animations.Add(an);
			ConstructorInfo ctor = type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
			ctor?.Invoke(c, null);
			c.m_GameObject = g;
			Cloner.FillNulls(c);
			return c;
		}

		static RectTransform ReplaceTransform(GameObject g)
		{
			Transform old = g.m_Transform;
			RectTransform r = new RectTransform();
			r.m_GameObject = g;
			r.m_Parent = old.m_Parent;
			r.m_Children = old.m_Children;
			r.m_LocalPosition = old.m_LocalPosition;
			r.m_LocalRotation = old.m_LocalRotation;
			r.m_LocalScale = old.m_LocalScale;
			if (r.m_Parent != null) r.m_Parent.m_Children[r.m_Parent.m_Children.IndexOf(old)] = r;
			foreach (Transform c in r.m_Children) c.m_Parent = r;
			g.m_Components[0] = r;
			g.m_Transform = r;
			old.m_Destroyed = true;
			return r;
		}

		internal static void HierarchyActivityChanged(GameObject g, bool was)
		{
			if (s_Loading) return;
			bool now = g.activeInHierarchy;
			if (!was && now) Activate(g);
			else if (was && !now) Deactivate(g);
		}

		// g just became active in the hierarchy: Awake and OnEnable per component, then its active children.
		internal static void Activate(GameObject g)
		{
			foreach (Component c in g.m_Components.ToArray())
			{
				if (c is AudioSource a && a.enabled && a.playOnAwake) a.Play();
				if (!(c is MonoBehaviour mb) || mb.m_Destroyed) continue;
				if (!g.activeInHierarchy) return;
				if (!mb.m_Awoken) { mb.m_Awoken = true; Call(mb, Msg.Awake); }
				if (mb.m_Enabled && !mb.m_OnEnableCalled && !mb.m_Destroyed && g.activeInHierarchy) { mb.m_OnEnableCalled = true; Call(mb, Msg.OnEnable); }
			}
			foreach (Transform t in g.m_Transform.m_Children.ToArray())
				if (t.m_GameObject.m_ActiveSelf && !t.m_GameObject.m_Destroyed) Activate(t.m_GameObject);
		}

		internal static void Deactivate(GameObject g)
		{
			foreach (Component c in g.m_Components.ToArray())
				if (c is MonoBehaviour mb && mb.m_OnEnableCalled) { mb.m_OnEnableCalled = false; Call(mb, Msg.OnDisable); }
			foreach (Transform t in g.m_Transform.m_Children.ToArray())
				if (t.m_GameObject.m_ActiveSelf) Deactivate(t.m_GameObject);
		}

		internal static void EnabledChanged(MonoBehaviour mb)
		{
			if (s_Loading || mb.m_Destroyed || mb.m_GameObject == null || !mb.m_GameObject.activeInHierarchy) return;
			if (mb.m_Enabled && !mb.m_OnEnableCalled)
			{
				if (!mb.m_Awoken) { mb.m_Awoken = true; Call(mb, Msg.Awake); }
				mb.m_OnEnableCalled = true;
				Call(mb, Msg.OnEnable);
			}
			else if (!mb.m_Enabled && mb.m_OnEnableCalled) { mb.m_OnEnableCalled = false; Call(mb, Msg.OnDisable); }
		}

		internal static void EndScene()
		{
			s_Loading = false;
			foreach (AudioSource a in Find(typeof(AudioSource), false))
				if (a.enabled && a.playOnAwake) a.Play();
			foreach (MonoBehaviour mb in s_Behaviours.ToArray())
				if (!mb.m_Destroyed && !mb.m_Awoken && mb.m_GameObject.activeInHierarchy) { mb.m_Awoken = true; Call(mb, Msg.Awake); }
			foreach (MonoBehaviour mb in s_Behaviours.ToArray())
				if (!mb.m_Destroyed && mb.m_Awoken && mb.m_Enabled && !mb.m_OnEnableCalled && mb.m_GameObject.activeInHierarchy) { mb.m_OnEnableCalled = true; Call(mb, Msg.OnEnable); }
		}

		internal static void ScheduleDestroy(Object obj, float t)
		{
			if ((object)obj == null || obj.m_Destroyed) return;
			s_PendingDestroy.Add((obj, Time.time + t));
		}

		internal static void DestroyNow(Object obj)
		{
			if ((object)obj == null || obj.m_Destroyed) return;
			if (obj is GameObject g)
			{
				if (g.activeInHierarchy) Deactivate(g);
				DestroyTree(g);
				if (g.m_Transform.m_Parent != null) g.m_Transform.m_Parent.m_Children.Remove(g.m_Transform);
				s_Dirty = true;
			}
			else if (obj is Transform)
			{
				Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead.");
			}
			else if (obj is Component c)
			{
				if (c is MonoBehaviour mb)
				{
					if (mb.m_OnEnableCalled) { mb.m_OnEnableCalled = false; Call(mb, Msg.OnDisable); }
					if (mb.m_Awoken) Call(mb, Msg.OnDestroy);
				}
				c.m_Destroyed = true;
				c.m_GameObject.m_Components.Remove(c);
				s_Dirty = true;
			}
			else obj.m_Destroyed = true;
		}

		static void DestroyTree(GameObject g)
		{
			if (g.m_Destroyed) return;
			foreach (Component c in g.m_Components.ToArray())
				if (c is MonoBehaviour mb && mb.m_Awoken && !mb.m_Destroyed) Call(mb, Msg.OnDestroy);
			foreach (Transform t in g.m_Transform.m_Children.ToArray()) DestroyTree(t.m_GameObject);
			g.m_Destroyed = true;
			foreach (Component c in g.m_Components) c.m_Destroyed = true;
		}

		static void Purge()
		{
			if (!s_Dirty) return;
			s_Dirty = false;
			s_Objects.RemoveAll(o => o.m_Destroyed);
			s_Behaviours.RemoveAll(b => b.m_Destroyed);
			s_Animations.RemoveAll(a => a.m_Destroyed);
		}

		static bool Runs(MonoBehaviour b) => !b.m_Destroyed && b.m_Enabled && b.m_Started && b.m_GameObject.activeInHierarchy;

		internal static void Frame()
		{
			// a Destroy made between frames belongs to the frame before: its object is gone before this one starts
			DestroyDue();
			// Every frame advances by the fixed FrameStep scaled by timeScale, so 0.02 with
			// timeScale 0.5 gives a deltaTime of 0.01; Unity measures deltaTime from real elapsed
			// time, capped at maximumDeltaTime.
			float dt = EngineLoop.FrameStep * Time.timeScale;
			Time.s_UnscaledDeltaTime = EngineLoop.FrameStep;
			Time.s_DeltaTime = dt;
			Time.s_Time += dt;
			Time.s_UnscaledTime += EngineLoop.FrameStep;

			MonoBehaviour[] all = s_Behaviours.ToArray();
			foreach (MonoBehaviour b in all)
				if (!b.m_Started && !b.m_Destroyed && b.m_Awoken && b.m_Enabled && b.m_GameObject.activeInHierarchy) { b.m_Started = true; Call(b, Msg.Start); }

			s_FixedAccumulator += dt;
			while (s_FixedAccumulator >= Time.fixedDeltaTime && Time.fixedDeltaTime > 0f)
			{
				s_FixedAccumulator -= Time.fixedDeltaTime;
				Time.s_FixedTime += Time.fixedDeltaTime;
				Time.s_DeltaTime = Time.fixedDeltaTime;
				Time.s_InFixed = true;
				foreach (MonoBehaviour b in all) if (Runs(b)) Call(b, Msg.FixedUpdate);
				Time.s_InFixed = false;
				Time.s_DeltaTime = dt;
			}
			foreach (MonoBehaviour b in all) if (Runs(b)) Call(b, Msg.Update);
			foreach (Animation a in s_Animations.ToArray()) if (!a.m_Destroyed && a.m_Enabled && a.m_GameObject.activeInHierarchy) a.Tick(dt);
			foreach (MonoBehaviour b in all) if (Runs(b)) Call(b, Msg.LateUpdate);
			// OnGUI runs once per frame here, with no GUI event; Unity calls it one or more times
			// per frame, once for each GUI event such as layout and repaint.
			foreach (MonoBehaviour b in all) if (Runs(b)) Call(b, Msg.OnGUI);

			DestroyDue();
			Input.EndFrame();
		}

		// the objects whose Destroy time has come, as at the end of Unity's frame
		static void DestroyDue()
		{
			for (int i = 0; i < s_PendingDestroy.Count; i++)
			{
				if (s_PendingDestroy[i].time > Time.s_Time) continue;
				Object o = s_PendingDestroy[i].obj;
				s_PendingDestroy.RemoveAt(i--);
				DestroyNow(o);
			}
			Purge();
		}

		internal static void ApplicationQuit()
		{
			EngineLoop.Quit = true;
			foreach (MonoBehaviour b in s_Behaviours.ToArray())
				if (!b.m_Destroyed) Call(b, Msg.OnApplicationQuit);
		}

		internal static void Reset()
		{
			s_Loading = false;
			foreach (GameObject g in s_Objects.ToArray())
				if (!g.m_Destroyed && g.m_Transform.m_Parent == null) DestroyNow(g);
			s_Objects.Clear();
			s_Behaviours.Clear();
			s_Animations.Clear();
			s_PendingDestroy.Clear();
			s_Logged.Clear();
			s_FixedAccumulator = 0f;
			s_Dirty = false;
			EngineLoop.Quit = false;
			Time.ResetState();
			Input.ResetState();
			// Random restarts from seed 0 on every Reset, so runs repeat exactly; Unity seeds it
			// with a varying value when the player starts.
			Random.InitState(0);
			Screen.ResetState();
			Cursor.visible = true;
			Cursor.lockState = CursorLockMode.None;
			RenderSettings.ResetState();
			UnityEngine.EventSystems.EventSystem.PointerOverGui = false;
		}
	}
}
