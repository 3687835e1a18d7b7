using System.Collections;
using System.Runtime.CompilerServices;

namespace LorroFen.BrowserExtensions
{
	/// <summary>
	/// Returns null when the object does not implement IList, and never throws.
	/// </summary>
	internal sealed class DiskTypeFileToken
	{
		[MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.NoOptimization)]
		internal static IList IncreaseReference(object reason)
		{
			return reason as IList;
		}
	}
}
