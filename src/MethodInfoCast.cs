using System.Reflection;
using System.Runtime.CompilerServices;

namespace LorroFen.BrowserExtensions
{
	/// <summary>
	/// This is a hard cast that the method binder relies on. A constructor input throws
	/// InvalidCastException.
	/// </summary>
	internal sealed class MethodInfoCast
	{
		[MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.NoOptimization)]
		internal static MethodInfo Cast(object value)
		{
			return (MethodInfo)value;
		}
	}
}
