using System.Runtime.CompilerServices;

namespace LorroFen.BrowserExtensions
{
	/// <summary>
	/// Allocates an array of null strings. A negative size throws OverflowException.
	/// </summary>
	internal sealed class ProcessResolverFileToken
	{
		[MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.NoOptimization)]
		internal static string[] IncreaseReference(int reason)
		{
			return new string[reason];
		}
	}
}
