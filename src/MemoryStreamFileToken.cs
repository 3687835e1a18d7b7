using System.Runtime.CompilerServices;

namespace LorroFen.BrowserExtensions
{
	/// <summary>
	/// Allocates a null-filled object array. A negative size throws OverflowException.
	/// </summary>
	internal sealed class MemoryStreamFileToken
	{
		[MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.NoOptimization)]
		internal static object[] IncreaseReference(int reason)
		{
			return new object[reason];
		}
	}
}
