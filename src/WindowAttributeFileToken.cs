using System.Reflection;
using System.Runtime.CompilerServices;

namespace LorroFen.BrowserExtensions
{
	/// <summary>
	/// Returns null when the object is not a MethodInfo, and never throws.
	/// </summary>
	internal sealed class WindowAttributeFileToken
	{
		[MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.NoOptimization)]
		internal static MethodInfo IncreaseReference(object reason)
		{
			return reason as MethodInfo;
		}
	}
}
