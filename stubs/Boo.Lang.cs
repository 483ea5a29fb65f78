// Stand-in for Boo.Lang's runtime, which no registry serves: only the string join that the scripts call.
namespace Boo.Lang.Runtime
{
	/// <summary>
	/// The operators that the scripts call through the runtime.
	/// </summary>
	public static class RuntimeServices
	{
		public static string op_Addition(string lhs, string rhs)
		{
			return lhs + rhs;
		}
	}
}
