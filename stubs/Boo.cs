// Stand-in for the Boo language runtime (Boo.Lang, Boo.Lang.Runtime) that compiled UnityScript calls
// for late-bound code. A working replacement: member access, calls and operators by reflection.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace Boo.Lang
{
	/// <summary>Boo's hash literal: a plain Hashtable.</summary>
	public class Hash : Hashtable
	{
	}
}

namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		const BindingFlags All = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static | BindingFlags.FlattenHierarchy;
		static readonly Dictionary<(Type, string), MemberInfo> members = new Dictionary<(Type, string), MemberInfo>();

		static MemberInfo Member(Type type, string name)
		{
			if (members.TryGetValue((type, name), out var found)) return found;
			for (var t = type; t != null && found == null; t = t.BaseType)
				found = (MemberInfo)t.GetProperty(name, All | BindingFlags.DeclaredOnly) ?? t.GetField(name, All | BindingFlags.DeclaredOnly);
			return members[(type, name)] = found;
		}

		public static object GetProperty(object target, string name)
		{
			if (target == null) throw new NullReferenceException("Object reference not set to an instance of an object (" + name + ")");
			if (name == "length" && target is string s) return s.Length;
			if (name == "length" && target is System.Array a) return a.Length;
			var type = target as Type ?? target.GetType();
			var owner = target is Type ? null : target;
			switch (Member(type, name))
			{
				case PropertyInfo p: return p.GetValue(owner);
				case FieldInfo f: return f.GetValue(owner);
			}
			throw new MissingMemberException(type.Name, name);
		}

		public static object SetProperty(object target, string name, object value)
		{
			if (target == null) throw new NullReferenceException("Object reference not set to an instance of an object (" + name + ")");
			var type = target as Type ?? target.GetType();
			var owner = target is Type ? null : target;
			switch (Member(type, name))
			{
				case PropertyInfo p: p.SetValue(owner, Coerce(value, p.PropertyType)); return value;
				case FieldInfo f: f.SetValue(owner, Coerce(value, f.FieldType)); return value;
			}
			throw new MissingMemberException(type.Name, name);
		}

		public static object GetSlice(object target, string name, object[] args)
		{
			var list = name == string.Empty ? target : GetProperty(target, name);
			if (list is System.Array array) return array.GetValue(UnboxInt32(args[0]));
			if (list is IList ilist) return ilist[UnboxInt32(args[0])];
			return Invoke(list, "get_Item", args);
		}

		public static object SetSlice(object target, string name, object[] args)
		{
			var list = name == string.Empty ? target : GetProperty(target, name);
			var value = args[args.Length - 1];
			if (list is System.Array array) array.SetValue(Coerce(value, array.GetType().GetElementType()), UnboxInt32(args[0]));
			else if (list is IList ilist) ilist[UnboxInt32(args[0])] = value;
			else Invoke(list, "set_Item", args);
			return value;
		}

		/// <summary>Calls a method by name; a Type target means its static method. The overload is
		/// chosen by the arguments' runtime types, with numeric conversion.</summary>
		public static object Invoke(object target, string name, object[] args)
		{
			if (target == null) throw new NullReferenceException("Object reference not set to an instance of an object (" + name + ")");
			var type = target as Type ?? target.GetType();
			var flags = target is Type ? BindingFlags.Static : BindingFlags.Instance;
			var method = Pick(type.GetMethods(flags | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.FlattenHierarchy).Where(m => m.Name == name && !m.IsGenericMethodDefinition), args);
			if (method == null) throw new MissingMethodException(type.Name, name);
			var ps = method.GetParameters();
			var converted = new object[args.Length];
			for (int i = 0; i < args.Length; i++) converted[i] = Coerce(args[i], ps[i].ParameterType);
			try { return method.Invoke(target is Type ? null : target, converted); }
			catch (TargetInvocationException e) { throw e.InnerException; }
		}

		static MethodInfo Pick(IEnumerable<MethodInfo> candidates, object[] args)
		{
			MethodInfo best = null;
			int bestScore = int.MaxValue;
			foreach (var m in candidates)
			{
				var ps = m.GetParameters();
				if (ps.Length != args.Length) continue;
				int score = 0;
				for (int i = 0; i < ps.Length && score < int.MaxValue; i++)
				{
					var want = ps[i].ParameterType;
					var arg = args[i];
					if (arg == null) score += want.IsValueType ? int.MaxValue / 2 : 1;
					else if (arg.GetType() == want) { }
					else if (want.IsInstanceOfType(arg)) score += want == typeof(object) ? 3 : 2;
					else if (IsNumber(arg) && IsNumber(want)) score += 4;
					else score = int.MaxValue;
				}
				if (score < bestScore) { best = m; bestScore = score; }
			}
			return best;
		}

		static bool IsNumber(object o) => o != null && IsNumber(o.GetType());

		static bool IsNumber(Type t) => t == typeof(int) || t == typeof(float) || t == typeof(double) || t == typeof(long) || t == typeof(short) || t == typeof(byte) || t == typeof(uint) || t == typeof(decimal);

		/// <summary>Arithmetic and comparison on late-bound values: numbers promote as in C#, a
		/// string on either side of + concatenates, other types use their operator methods.</summary>
		public static object InvokeBinaryOperator(string op, object a, object b)
		{
			if (op == "op_Addition" && (a is string || b is string)) return Text(a) + Text(b);
			if (IsNumber(a) && IsNumber(b))
			{
				if (a is double || b is double || a is decimal || b is decimal) return Numeric(op, Convert.ToDouble(a), Convert.ToDouble(b), x => x);
				if (a is float || b is float) return Numeric(op, Convert.ToSingle(a), Convert.ToSingle(b), x => (float)x);
				if (a is long || b is long) return Numeric(op, Convert.ToInt64(a), Convert.ToInt64(b), x => (long)x);
				return Numeric(op, Convert.ToInt32(a), Convert.ToInt32(b), x => (int)x);
			}
			var args = new[] { a, b };
			var types = new[] { a?.GetType(), b?.GetType() }.Where(t => t != null).Distinct();
			var method = Pick(types.SelectMany(t => t.GetMethods(BindingFlags.Public | BindingFlags.Static)).Where(m => m.Name == op), args);
			if (method == null) throw new InvalidOperationException(op + " is not defined for " + a?.GetType().Name + " and " + b?.GetType().Name);
			var ps = method.GetParameters();
			return method.Invoke(null, new[] { Coerce(a, ps[0].ParameterType), Coerce(b, ps[1].ParameterType) });
		}

		static object Numeric<T>(string op, T x, T y, Func<double, T> back) where T : IConvertible
		{
			// Every numeric path here does its arithmetic in double and casts the result back. So
			// Int64 operands above 2^53 are rounded, and an integer division or modulus by zero
			// does not throw. Boo's runtime computes Int32 and Int64 operations in those types,
			// where exact results are kept and a division by zero raises DivideByZeroException.
			double a = x.ToDouble(null), b = y.ToDouble(null);
			switch (op)
			{
				case "op_Addition": return back(a + b);
				case "op_Subtraction": return back(a - b);
				case "op_Multiply": return back(a * b);
				case "op_Division": return typeof(T) == typeof(int) || typeof(T) == typeof(long) ? back(Math.Truncate(a / b)) : back(a / b);
				case "op_Modulus": return back(a % b);
				case "op_LessThan": return a < b;
				case "op_GreaterThan": return a > b;
				case "op_LessThanOrEqual": return a <= b;
				case "op_GreaterThanOrEqual": return a >= b;
				case "op_Equality": return a == b;
				case "op_Inequality": return a != b;
			}
			throw new InvalidOperationException(op);
		}

		static string Text(object o) => o is IFormattable f ? f.ToString(null, CultureInfo.InvariantCulture) : o?.ToString();

		public static string op_Addition(string a, string b) => a + b;

		/// <summary>Compares numbers by value across types; a destroyed engine object equals null.</summary>
		public static bool EqualityOperator(object a, object b)
		{
			if (a is UnityEngine.Object ua && !ua) a = null;
			if (b is UnityEngine.Object ub && !ub) b = null;
			if (a == null || b == null) return a == null && b == null;
			if (IsNumber(a) && IsNumber(b)) return Convert.ToDouble(a) == Convert.ToDouble(b);
			return a.Equals(b);
		}

		public static bool ToBool(object o)
		{
			switch (o)
			{
				case null: return false;
				case bool b: return b;
				case string s: return s.Length > 0;
				case UnityEngine.Object u: return u;
			}
			return IsNumber(o) ? Convert.ToDouble(o) != 0 : true;
		}

		public static float UnboxSingle(object o) => Convert.ToSingle(o, CultureInfo.InvariantCulture);

		public static int UnboxInt32(object o) => Convert.ToInt32(o, CultureInfo.InvariantCulture);

		/// <summary>Converts a value to a type: numbers by value, other types through their
		/// implicit operators.</summary>
		public static object Coerce(object value, Type type)
		{
			if (value == null || type.IsInstanceOfType(value)) return value;
			if (type.IsByRef) return Coerce(value, type.GetElementType());
			if (IsNumber(value) && (IsNumber(type) || type == typeof(bool))) return Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
			if (type == typeof(string)) return Text(value);
			var cast = value.GetType().GetMethods(BindingFlags.Public | BindingFlags.Static).Concat(type.GetMethods(BindingFlags.Public | BindingFlags.Static))
				.FirstOrDefault(m => (m.Name == "op_Implicit" || m.Name == "op_Explicit") && m.ReturnType == type && m.GetParameters()[0].ParameterType.IsInstanceOfType(value));
			if (cast != null) return cast.Invoke(null, new[] { value });
			throw new InvalidCastException("Cannot cast from " + value.GetType().Name + " to " + type.Name);
		}
	}
}
