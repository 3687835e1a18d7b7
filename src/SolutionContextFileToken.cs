using System.Runtime.CompilerServices;
using System.Security;

namespace LorroFen.BrowserExtensions
{
	/// <summary>
	/// Returns null when the object is not a SecurityException, and never throws.
	/// </summary>
	internal sealed class SolutionContextFileToken
	{
		[MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.NoOptimization)]
		internal static SecurityException IncreaseReference(object reason)
		{
			return reason as SecurityException;
		}
	}
}
