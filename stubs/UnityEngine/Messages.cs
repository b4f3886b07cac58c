// A stand-in for the Unity engine (not Unity): message calls by name with reflection (most-derived method, any access).
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	internal static class Messages
	{
		class Entry { public MethodInfo none; public List<(MethodInfo m, Type p)> ones = new List<(MethodInfo, Type)>(); }
		static readonly Dictionary<(Type, string), Entry> cache = new Dictionary<(Type, string), Entry>();
		const BindingFlags Flags = BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

		static Entry Find(Type type, string name)
		{
			if (cache.TryGetValue((type, name), out Entry e)) return e;
			e = null;
			for (Type t = type; t != null && t.Assembly != typeof(Messages).Assembly && e == null; t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(Flags))
				{
					if (m.Name != name || m.IsGenericMethodDefinition) continue;
					e = e ?? new Entry();
					ParameterInfo[] ps = m.GetParameters();
					if (ps.Length == 0) e.none = e.none ?? m;
					else if (ps.Length == 1) e.ones.Add((m, ps[0].ParameterType));
				}
			cache[(type, name)] = e;
			return e;
		}

		internal static bool Call(MonoBehaviour target, string name, object arg, bool hasArg)
		{
			Entry e = Find(target.GetType(), name);
			if (e == null) return false;
			MethodInfo call = hasArg ? null : e.none;
			object[] args = null;
			if (call == null)
				foreach ((MethodInfo m, Type p) in e.ones)
				{
					object a = null;
					if (hasArg ? TryArg(arg, p, out a) : !p.IsValueType) { call = m; args = new[] { a }; break; }
				}
			if (call == null) { call = e.none; args = null; }
			if (call == null)
			{
				Console.Error.WriteLine("Failed to call function " + name + " of class " + target.GetType().Name + ": no matching parameters.");
				return true;
			}
			try { call.Invoke(target, args); }
			catch (TargetInvocationException ex) { LogException(ex.InnerException ?? ex); }
			return true;
		}

		static bool TryArg(object arg, Type type, out object value)
		{
			value = arg;
			if (arg == null) return !type.IsValueType;
			if (type.IsInstanceOfType(arg)) return true;
			if (type.IsPrimitive && arg is IConvertible)
			{
				try { value = Convert.ChangeType(arg, type); return true; } catch (Exception) { return false; }
			}
			return false;
		}

		internal static void LogException(Exception e)
		{
			List<string> lines = new List<string>();
			foreach (string l in (e.StackTrace ?? "").Split('\n'))
			{
				if (l.Contains(" System.Reflection.") || l.Contains(" InvokeStub_")) break;
				lines.Add(l.TrimEnd());
			}
			Console.Error.WriteLine(e.GetType().FullName + ": " + e.Message + Environment.NewLine + string.Join(Environment.NewLine, lines));
		}
	}
}
