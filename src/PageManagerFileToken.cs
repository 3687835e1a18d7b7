using System.Reflection;
using System.Runtime.CompilerServices;

namespace LorroFen.BrowserExtensions
{
	/// <summary>
	/// This is a hard cast that the method binder relies on. A constructor input throws
	/// InvalidCastException.
	/// </summary>
	internal sealed class PageManagerFileToken
	{
		[MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.NoOptimization)]
		internal static MethodInfo IncreaseReference(object reason)
		{
			return (MethodInfo)reason;
		}
	}
}
