using System.Runtime.CompilerServices;

namespace LorroFen.BrowserExtensions
{
	/// <summary>
	/// Compares string contents ordinally, not references. Two nulls count as equal.
	/// </summary>
	internal sealed class PaneEditorFileToken
	{
		[MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.NoOptimization)]
		internal static bool IncreaseReference(string reason, string previousGenerator)
		{
			return reason != previousGenerator;
		}
	}
}
