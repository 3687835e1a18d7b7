using System.Runtime.CompilerServices;
using System.Threading;

namespace LorroFen.BrowserExtensions
{
	/// <summary>
	/// Returns null when the object is not a ThreadAbortException, and does not throw.
	/// </summary>
	internal sealed class AspectOptionsFileToken
	{
		[MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.NoOptimization)]
		internal static ThreadAbortException IncreaseReference(object reason)
		{
			return reason as ThreadAbortException;
		}
	}
}
