using System.Runtime.CompilerServices;

namespace LorroFen.BrowserExtensions
{
	/// <summary>
	/// Compares string contents ordinally. Two nulls count as equal, and null never equals empty.
	/// </summary>
	internal sealed class ToolboxStackFileToken
	{
		[MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.NoOptimization)]
		internal static bool IncreaseReference(string reason, string previousGenerator)
		{
			return reason == previousGenerator;
		}
	}
}
