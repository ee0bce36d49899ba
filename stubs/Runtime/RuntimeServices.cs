// Stand-in for the Boo runtime's RuntimeServices, which UnityScript-born scripts call: op_Addition
// joins strings and values as text, EqualityOperator compares as the runtime does.
namespace Boo.Lang
{
}

namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		public static string op_Addition(string lhs, object rhs) => lhs + Text(rhs);
		public static string op_Addition(object lhs, string rhs) => Text(lhs) + rhs;
		public static string op_Addition(string lhs, string rhs) => lhs + rhs;

		static string Text(object value) => value is bool b ? (b ? "True" : "False") : value?.ToString() ?? "";

		public static bool EqualityOperator(object lhs, object rhs)
		{
			if (lhs is UnityEngine.Object || rhs is UnityEngine.Object) return (lhs as UnityEngine.Object) == (rhs as UnityEngine.Object);
			return lhs == null ? rhs == null : lhs.Equals(rhs);
		}
	}
}
