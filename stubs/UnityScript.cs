// Stand-in for the two UnityScript runtime libraries that the compiled scripts call
// (Boo.Lang.Runtime and UnityScript.Lang; neither is served on NuGet). Reflection does their work.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

		public static object Coerce(object value, Type toType) =>
			value == null || toType.IsInstanceOfType(value) ? value : Convert.ChangeType(value, toType);

		public static void SetProperty(object target, string name, object value)
		{
			var type = target.GetType();
			var field = type.GetField(name, Members);
			if (field != null) field.SetValue(target, Coerce(value, field.FieldType));
			else
			{
				var property = type.GetProperty(name, Members);
				property.SetValue(target, Coerce(value, property.PropertyType));
			}
		}

		public static string op_Addition(string left, string right) => left + right;
	}
}

namespace UnityScript.Lang
{
	public class Array
	{
		readonly List<object> items = new List<object>();
		public int length => items.Count;
		public object this[int index] { get => items[index]; set => items[index] = value; }
		public void Add(object value) => items.Add(value);
		public void RemoveAt(int index) => items.RemoveAt(index);
	}
}
