using System.Runtime.CompilerServices;

namespace LorroFen.BrowserExtensions
{
	/// <summary>
	/// Returns null for input that is not a string, and never throws.
	/// </summary>
	internal sealed class DeviceStreamFileToken
	{
		[MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.NoOptimization)]
		internal static string IncreaseReference(object reason)
		{
			return reason as string;
		}
	}
}
