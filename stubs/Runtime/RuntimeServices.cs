// Stand-in for the Boo runtime's RuntimeServices, which UnityScript-born scripts call:
// EqualityOperator compares as the runtime does.
namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		public static bool EqualityOperator(object lhs, object rhs)
		{
			if (lhs is UnityEngine.Object || rhs is UnityEngine.Object) return (lhs as UnityEngine.Object) == (rhs as UnityEngine.Object);
			return lhs == null ? rhs == null : lhs.Equals(rhs);
		}
	}
}
