// A stand-in for the Unity engine (not Unity): Instantiate's copy, field by field as Unity serializes them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	internal static class Cloner
	{
		static readonly object Skip = new object();
		const BindingFlags Flags = BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
		static readonly Assembly engine = typeof(Cloner).Assembly;

		internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
		{
			if ((object)original == null) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject src = original as GameObject ?? (original as Component)?.gameObject;
			if (src == null)
			{
				Object copy = original.ShallowCopy();
				copy.destroyed = false;
				copy.name = original.name + "(Clone)";
				return copy;
			}
			Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			GameObject root = CreateTree(src, null, map);
			foreach (KeyValuePair<Object, Object> kv in map)
				if (kv.Key is Component c) CopyFields(c, kv.Value, c.GetType(), map, 0);
			root.name = src.name + "(Clone)";
			root.tf.m_LocalPosition = position ?? src.tf.position;
			root.tf.m_LocalRotation = rotation ?? src.tf.rotation;
			Engine.RefreshTree(root);
			return map[original];
		}

		static GameObject CreateTree(GameObject src, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject g = new GameObject(src.name);
			g.selfActive = src.selfActive;
			g.tag = src.tag;
			g.layer = src.layer;
			if (src.tf.GetType() != typeof(Transform)) g.tf.ReplaceWith((Transform)Activator.CreateInstance(src.tf.GetType(), true));
			map[src] = g;
			map[src.tf] = g.tf;
			g.tf.Link(parent);
			foreach (Component c in src.components)
			{
				if (c is Transform || c.destroyed) continue;
				Component n = (Component)Activator.CreateInstance(c.GetType(), true);
				g.Attach(n);
				map[c] = n;
			}
			foreach (Transform child in src.tf.m_Children) CreateTree(child.go, g.tf, map);
			return g;
		}

		static void CopyFields(object src, object dst, Type type, Dictionary<Object, Object> map, int depth)
		{
			for (Type t = type; t != null && t != typeof(Object) && t != typeof(object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(Flags))
				{
					if (f.IsDefined(typeof(NonSerializedAttribute), false) || f.IsInitOnly || f.IsLiteral) continue;
					if (t.Assembly != engine && !f.IsPublic && !f.IsDefined(typeof(SerializeField), false)) continue;
					object v = Copy(f.GetValue(src), f.FieldType, map, depth);
					if (v != Skip) f.SetValue(dst, v);
				}
		}

		static object Copy(object v, Type type, Dictionary<Object, Object> map, int depth)
		{
			if (typeof(Object).IsAssignableFrom(type))
				return v != null && map.TryGetValue((Object)v, out Object n) ? n : v;
			if (type.IsPrimitive || type.IsEnum || type == typeof(string) || type == typeof(decimal)) return v;
			if (type.IsValueType) return type.Assembly == engine ? v : Plain(v, type, map, depth);
			// A null list, array or serializable-class field stays null in the clone here. Unity's
			// serializer instead gives the clone an empty list or array, or a new instance of the
			// class.
			if (v == null) return Serializable(type) ? null : Skip;
			if (type.IsArray && type.GetArrayRank() == 1)
			{
				Type e = type.GetElementType();
				if (!Serializable(e)) return Skip;
				Array a = (Array)v, r = Array.CreateInstance(e, a.Length);
				for (int i = 0; i < a.Length; i++) r.SetValue(Item(a.GetValue(i), e, map, depth), i);
				return r;
			}
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
			{
				Type e = type.GetGenericArguments()[0];
				if (!Serializable(e)) return Skip;
				IList r = (IList)Activator.CreateInstance(type);
				foreach (object x in (IList)v) r.Add(Item(x, e, map, depth));
				return r;
			}
			return Plain(v, type, map, depth);
		}

		static object Item(object x, Type e, Dictionary<Object, Object> map, int depth)
		{
			object c = Copy(x, e, map, depth);
			return c == Skip ? x : c;
		}

		static object Plain(object v, Type type, Dictionary<Object, Object> map, int depth)
		{
			if (!Serializable(type)) return Skip;
			if (v == null || depth > 7) return type.IsValueType ? v : null;
			Type rt = v.GetType();
			object r = type.IsValueType ? v : New(rt);
			CopyFields(v, r, rt, map, depth + 1);
			return r;
		}

		static object New(Type t)
		{
			try { return Activator.CreateInstance(t, true); }
			catch (MissingMethodException) { return System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(t); }
		}

		static bool Serializable(Type t)
		{
			if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
			if (t.IsArray) return t.GetArrayRank() == 1 && !t.GetElementType().IsArray && Serializable(t.GetElementType());
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Serializable(t.GetGenericArguments()[0]);
			// A field whose type is a non-Object class of the engine assembly is skipped here, so
			// the clone keeps its own initial value. Unity, by contrast, copies fields of engine
			// classes such as AnimationCurve and Gradient.
			if (t.Assembly == engine) return t.IsValueType;
			if (t.IsInterface || t.IsAbstract || t.IsGenericType || typeof(Delegate).IsAssignableFrom(t)) return false;
			string asm = t.Assembly.GetName().Name;
			if (asm.StartsWith("System") || asm == "mscorlib" || asm == "UnityScript") return false;
			return t.IsDefined(typeof(SerializableAttribute), false);
		}
	}
}
