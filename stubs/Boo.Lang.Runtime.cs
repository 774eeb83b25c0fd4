// Stand-in for the scripting language's runtime (Boo.Lang), which no registry serves here: only
// the string-and-character addition that the compiled scripts call.
namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		public static string op_Addition(string lhs, char rhs)
		{
			return lhs + rhs;
		}
	}
}
