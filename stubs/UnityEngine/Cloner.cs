// Stand-in for Unity's Instantiate and serializer field rules, not Unity itself.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	internal static class Cloner
	{
		const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
		static readonly Assembly s_Engine = typeof(Object).Assembly;
		static readonly Dictionary<Type, FieldInfo[]> s_Fields = new Dictionary<Type, FieldInfo[]>();

		static bool IsBase(Type t) => t == typeof(MonoBehaviour) || t == typeof(Behaviour) || t == typeof(Component) || t == typeof(Object) || t == typeof(object) || t == typeof(Transform) || t == null;

		// what the serializer keeps: an engine type's whole state, a script's public or [SerializeField] instance fields
		static FieldInfo[] SerializedFields(Type type)
		{
			if (s_Fields.TryGetValue(type, out FieldInfo[] r)) return r;
			List<FieldInfo> list = new List<FieldInfo>();
			for (Type t = type; !IsBase(t); t = t.BaseType)
			{
				bool engine = t.Assembly == s_Engine;
				foreach (FieldInfo f in t.GetFields(Fields))
				{
					if (f.IsDefined(typeof(NonSerializedAttribute), false) || f.IsInitOnly || f.IsLiteral) continue;
					if (!engine && !f.IsPublic && !f.IsDefined(typeof(SerializeField), true)) continue;
					if (!engine && !IsSerializable(f.FieldType)) continue;
					list.Add(f);
				}
			}
			r = list.ToArray();
			s_Fields[type] = r;
			return r;
		}

		static bool IsSerializable(Type t)
		{
			// Any struct passes here, but Unity serializes a script's own struct only when it is
			// marked [Serializable], so such fields are copied to clones here where Unity would
			// leave them at their default.
			if (t.IsPrimitive || t.IsEnum || t == typeof(string) || t.IsValueType) return true;
			if (typeof(Object).IsAssignableFrom(t)) return true;
			if (t.IsArray) return t.GetArrayRank() == 1 && IsElement(t.GetElementType());
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return IsElement(t.GetGenericArguments()[0]);
			return IsPlainSerializable(t);
		}
		static bool IsElement(Type t) => !(t.IsArray || (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))) && IsSerializable(t);
		static bool IsPlainSerializable(Type t) => t.IsClass && !t.IsAbstract && t.IsDefined(typeof(SerializableAttribute), false) && !typeof(Object).IsAssignableFrom(t)
			&& !typeof(Delegate).IsAssignableFrom(t) && !(t.IsGenericType && t.Namespace == "System.Collections.Generic") && t.GetConstructor(Type.EmptyTypes) != null;

		// the serializer never leaves serialized arrays, strings, lists or plain classes null
		internal static void FillNulls(object o) => FillNulls(o, 0);
		static void FillNulls(object o, int depth)
		{
			if (depth > 7) return;
			Type type = o.GetType();
			for (Type t = type; !IsBase(t); t = t.BaseType)
			{
				if (t.Assembly == s_Engine) continue;
				foreach (FieldInfo f in t.GetFields(Fields))
				{
					if (f.IsDefined(typeof(NonSerializedAttribute), false) || f.IsInitOnly || f.IsLiteral || (!f.IsPublic && !f.IsDefined(typeof(SerializeField), true))) continue;
					Type ft = f.FieldType;
					if (!IsSerializable(ft) || typeof(Object).IsAssignableFrom(ft)) continue;
					object v = f.GetValue(o);
					if (v == null)
					{
						if (ft == typeof(string)) v = "";
						else if (ft.IsArray) v = Array.CreateInstance(ft.GetElementType(), 0);
						else if (!ft.IsValueType) v = Activator.CreateInstance(ft);
						if (v != null) f.SetValue(o, v);
					}
					if (v != null && IsPlainSerializable(ft)) FillNulls(v, depth + 1);
				}
			}
		}

		internal static Object Instantiate(Object original, Transform parent, bool setPose, Vector3 position, Quaternion rotation, bool worldSpace)
		{
			if ((object)original == null || original.m_Destroyed) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject srcGo = original is GameObject g0 ? g0 : (original as Component)?.gameObject;
			if (srcGo == null)
			{
				Object a = original.CloneAsset();
				a.name = original.name + "(Clone)";
				return a;
			}
			Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			List<(Component src, Component dst)> pairs = new List<(Component, Component)>();
			GameObject clone = Build(srcGo, null, map, pairs);
			clone.name = srcGo.name + "(Clone)";
			foreach ((Component src, Component dst) in pairs) CopyComponent(src, dst, map);
			Transform ct = clone.m_Transform, st = srcGo.m_Transform;
			if (setPose)
			{
				if (parent != null) ct.SetParentRaw(parent);
				ct.position = position;
				ct.rotation = rotation;
			}
			else if (parent == null)
			{
				ct.position = st.position;
				ct.rotation = st.rotation;
			}
			else
			{
				ct.SetParentRaw(parent);
				if (worldSpace)
				{
					ct.position = st.position;
					ct.rotation = st.rotation;
				}
			}
			if (!Engine.s_Loading && clone.activeInHierarchy) Engine.Activate(clone);
			return original is GameObject ? clone : map[original];
		}

		static GameObject Build(GameObject src, Transform parent, Dictionary<Object, Object> map, List<(Component, Component)> pairs)
		{
			GameObject g = new GameObject(src.name, src.m_Transform is RectTransform);
			g.tag = src.tag;
			g.layer = src.layer;
			g.m_ActiveSelf = src.m_ActiveSelf;
			map[src] = g;
			Transform t = g.m_Transform, s = src.m_Transform;
			map[s] = t;
			t.m_LocalPosition = s.m_LocalPosition;
			t.m_LocalRotation = s.m_LocalRotation;
			t.m_LocalScale = s.m_LocalScale;
			pairs.Add((s, t));
			if (parent != null) { t.m_Parent = parent; parent.m_Children.Add(t); }
			foreach (Component c in src.m_Components)
			{
				if (c is Transform || c.m_Destroyed) continue;
				Component d = Engine.Create(g, c.GetType());
				map[c] = d;
				pairs.Add((c, d));
			}
			foreach (Transform child in s.m_Children) Build(child.m_GameObject, t, map, pairs);
			return g;
		}

		static void CopyComponent(Component src, Component dst, Dictionary<Object, Object> map)
		{
			if (src is Behaviour sb) ((Behaviour)dst).m_Enabled = sb.m_Enabled;
			foreach (FieldInfo f in SerializedFields(src.GetType()))
				f.SetValue(dst, Copy(f.GetValue(src), f.FieldType, map, 0, f.DeclaringType.Assembly == s_Engine));
		}

		static object Copy(object v, Type declared, Dictionary<Object, Object> map, int depth, bool engine)
		{
			if (v == null)
			{
				if (engine) return null;
				if (declared == typeof(string)) return "";
				if (declared.IsArray) return Array.CreateInstance(declared.GetElementType(), 0);
				if (!declared.IsValueType && !typeof(Object).IsAssignableFrom(declared) && IsSerializable(declared)) return Activator.CreateInstance(declared);
				return null;
			}
			Type t = v.GetType();
			if (t.IsPrimitive || t.IsEnum || v is string) return v;
			if (v is Object o) return map.TryGetValue(o, out Object m) ? m : o;
			if (v is Delegate del) return Retarget(del, map);
			if (t.IsValueType) return v;
			// Past depth 7 the clone shares the original's object, whereas Unity's serializer
			// copies plain [Serializable] classes by value.
			if (depth > 7) return v;
			if (v is Array arr)
			{
				if (arr.Rank != 1) return engine ? arr.Clone() : v;
				Array r = Array.CreateInstance(t.GetElementType(), arr.Length);
				for (int i = 0; i < arr.Length; i++) r.SetValue(Copy(arr.GetValue(i), t.GetElementType(), map, depth + 1, engine), i);
				return r;
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList src = (IList)v, r = (IList)Activator.CreateInstance(t);
				Type et = t.GetGenericArguments()[0];
				foreach (object e in src) r.Add(Copy(e, et, map, depth + 1, engine));
				return r;
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(Dictionary<,>))
			{
				IDictionary src = (IDictionary)v, r = (IDictionary)Activator.CreateInstance(t);
				Type vt = t.GetGenericArguments()[1];
				foreach (DictionaryEntry e in src) r[e.Key] = Copy(e.Value, vt, map, depth + 1, engine);
				return r;
			}
			if (v is UnityEngine.Events.UnityEventBase ev) return ev.CloneWith(d => Retarget(d, map));
			if (IsPlainSerializable(t) || (engine && t.IsDefined(typeof(SerializableAttribute), false) && t.GetConstructor(Type.EmptyTypes) != null))
			{
				object r = Activator.CreateInstance(t);
				for (Type bt = t; bt != null && bt != typeof(object); bt = bt.BaseType)
				{
					bool eng = bt.Assembly == s_Engine;
					foreach (FieldInfo f in bt.GetFields(Fields))
					{
						if (f.IsDefined(typeof(NonSerializedAttribute), false) || f.IsInitOnly || f.IsLiteral) continue;
						if (!eng && !f.IsPublic && !f.IsDefined(typeof(SerializeField), true)) continue;
						f.SetValue(r, Copy(f.GetValue(v), f.FieldType, map, depth + 1, eng));
					}
				}
				return r;
			}
			return v;
		}

		internal static Delegate Retarget(Delegate d, Dictionary<Object, Object> map)
		{
			if (d == null) return null;
			Delegate result = null;
			foreach (Delegate one in d.GetInvocationList())
			{
				Delegate n = one;
				if (one.Target is Object o && map.TryGetValue(o, out Object m))
					n = Delegate.CreateDelegate(one.GetType(), m, one.Method);
				result = Delegate.Combine(result, n);
			}
			return result;
		}
	}
}
