using System.Runtime.CompilerServices;

namespace LorroFen.BrowserExtensions
{
	/// <summary>
	/// Concatenates two strings. A null part counts as empty, so the result is never null.
	/// </summary>
	internal sealed class OptionsLayoutFileToken
	{
		[MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.NoOptimization)]
		internal static string IncreaseReference(string reason, string previousGenerator)
		{
			return reason + previousGenerator;
		}
	}
}
