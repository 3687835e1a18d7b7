using System.Runtime.CompilerServices;

namespace LorroFen.BrowserExtensions
{
	/// <summary>
	/// Allocates a zeroed byte array. A negative size throws OverflowException.
	/// </summary>
	internal sealed class DialogScopeFileToken
	{
		[MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.NoOptimization)]
		internal static byte[] IncreaseReference(int reason)
		{
			return new byte[reason];
		}
	}
}
