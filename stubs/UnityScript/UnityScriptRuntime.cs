// A stand-in for the Boo / UnityScript runtime, not the real one: the few members that
// UnityScript-converted code calls (string concatenation, coercion, equality, list enumeration).
using System;
using System.Collections;
using System.Globalization;

namespace Boo.Lang
{
	// The namespace is imported by the game's files; no type of it is used.
	internal static class BooLangNamespace { }
}

namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		public static string op_Addition(string lhs, string rhs) { return string.Concat(lhs, rhs); }

		public static string op_Addition(string lhs, object rhs) { return string.Concat(lhs, ToText(rhs)); }

		public static string op_Addition(object lhs, string rhs) { return string.Concat(ToText(lhs), rhs); }

		static string ToText(object value)
		{
			return value is IFormattable f ? f.ToString(null, CultureInfo.InvariantCulture) : value?.ToString();
		}

		public static object Coerce(object value, Type toType)
		{
			if (value == null || toType.IsInstanceOfType(value)) return value;
			if (toType.IsEnum) return Enum.ToObject(toType, value);
			if (value is IConvertible && typeof(IConvertible).IsAssignableFrom(toType))
				return Convert.ChangeType(value, toType, CultureInfo.InvariantCulture);
			throw new InvalidCastException("Cannot coerce " + value.GetType() + " to " + toType);
		}

		public static bool EqualityOperator(object lhs, object rhs)
		{
			if (ReferenceEquals(lhs, rhs)) return true;
			if (lhs == null || rhs == null) return false;
			return lhs.Equals(rhs);
		}
	}
}

namespace UnityScript
{
	// The namespace is imported by one file; no type of it is used.
	internal static class UnityScriptNamespace { }
}

namespace UnityScript.Lang
{
	public static class UnityRuntimeServices
	{
		public static IEnumerator GetEnumerator(object value)
		{
			if (value == null) return ((IEnumerable)Array.Empty<object>()).GetEnumerator();
			if (value is IEnumerator e) return e;
			return ((IEnumerable)value).GetEnumerator();
		}

		// UnityScript writes a changed loop variable back to the collection; the game's lists
		// hold reference types, so the element already is the value: nothing to copy back.
		public static void Update(IEnumerator enumerator, object value) { }
	}

	public static class UnityBuiltins
	{
		public static int parseInt(string value)
		{
			if (string.IsNullOrEmpty(value)) return 0;
			int end = 0;
			string s = value.Trim();
			if (end < s.Length && (s[end] == '-' || s[end] == '+')) end++;
			while (end < s.Length && char.IsDigit(s[end])) end++;
			int result;
			int.TryParse(s.Substring(0, end), NumberStyles.Integer, CultureInfo.InvariantCulture, out result);
			return result;
		}
	}
}
