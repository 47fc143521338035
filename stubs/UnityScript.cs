// Stand-in for the UnityScript runtime library (UnityScript.Lang): the growable Array, the builtins
// and the late-bound helpers compiled UnityScript calls. A working replacement.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Boo.Lang.Runtime;

namespace UnityScript.Lang
{
	/// <summary>UnityScript's growable untyped array.</summary>
	public class Array : IEnumerable
	{
		readonly List<object> items = new List<object>();

		public Array()
		{
		}

		public Array(IEnumerable values)
		{
			foreach (var v in values) items.Add(v);
		}

		public int length
		{
			get { return items.Count; }
			set
			{
				while (items.Count < value) items.Add(null);
				if (items.Count > value) items.RemoveRange(value, items.Count - value);
			}
		}

		public object this[int index]
		{
			get { return items[index]; }
			set { items[index] = value; }
		}

		public int Push(object value)
		{
			items.Add(value);
			return items.Count;
		}

		public void RemoveAt(int index) => items.RemoveAt(index);

		public System.Array ToBuiltin(Type type)
		{
			var result = System.Array.CreateInstance(type, items.Count);
			for (int i = 0; i < items.Count; i++) result.SetValue(RuntimeServices.Coerce(items[i], type), i);
			return result;
		}

		public IEnumerator GetEnumerator() => items.GetEnumerator();

		public override string ToString() => string.Join(",", items.Select(i => i is IFormattable f ? f.ToString(null, CultureInfo.InvariantCulture) : i?.ToString()));
	}

	public static class UnityBuiltins
	{
		public static float parseFloat(object value)
		{
			if (value is string s) return float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out var f) ? f : float.NaN;
			return RuntimeServices.UnboxSingle(value);
		}
	}

	public static class UnityRuntimeServices
	{
		public static object GetProperty(object target, string name) => RuntimeServices.GetProperty(target, name);

		public static object Invoke(object target, string name, object[] args, Type scriptBaseType) => RuntimeServices.Invoke(target, name, args);

		/// <summary>Walks a Transform's children, an array or any IEnumerable.</summary>
		public static IEnumerator GetEnumerator(object value)
		{
			if (value is UnityEngine.Transform t) return t.Cast<object>().ToList().GetEnumerator();
			return ((IEnumerable)value).GetEnumerator();
		}

		/// <summary>
		/// This stub's body is empty, so assigning to the loop variable of a for-in loop never
		/// changes the collection being walked. UnityScript's runtime writes the new value back
		/// into a list it is enumerating.
		/// </summary>
		public static void Update(IEnumerator enumerator, object value)
		{
		}

		/// <summary>Writes each changed struct back into the member it was read from.</summary>
		public static void PropagateValueTypeChanges(ValueTypeChange[] changes)
		{
			foreach (var change in changes)
			{
				if (!change.Propagate()) return;
			}
		}

		public abstract class ValueTypeChange
		{
			public abstract bool Propagate();
		}

		public class MemberValueTypeChange : ValueTypeChange
		{
			readonly object target;
			readonly string member;
			readonly object value;

			public MemberValueTypeChange(object target, string member, object value)
			{
				this.target = target;
				this.member = member;
				this.value = value;
			}

			public override bool Propagate()
			{
				if (value == null || !value.GetType().IsValueType) return false;
				RuntimeServices.SetProperty(target, member, value);
				return true;
			}
		}
	}
}
