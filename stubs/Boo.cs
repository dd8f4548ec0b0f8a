// Stand-in for the members of the Boo language runtime (Boo.Lang) that the converted scripts call:
// a Hash is a Hashtable, op_Addition joins as text, Coerce converts a value to a type.
using System;
using System.Collections;

namespace Boo.Lang
{
	public class Hash : Hashtable
	{
	}
}

namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		public static string op_Addition(string left, string right) => left + right;
		public static string op_Addition(string left, object right) => left + right;
		public static string op_Addition(object left, string right) => left + right;

		public static object Coerce(object value, Type toType) =>
			value == null || toType.IsInstanceOfType(value) ? value : Convert.ChangeType(value, toType);
	}
}
