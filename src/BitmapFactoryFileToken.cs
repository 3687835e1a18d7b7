using System.Runtime.CompilerServices;

namespace LorroFen.BrowserExtensions
{
	/// <summary>
	/// Concatenates three strings in order. A null part counts as empty, so the result is never
	/// null.
	/// </summary>
	internal sealed class BitmapFactoryFileToken
	{
		[MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.NoOptimization)]
		internal static string IncreaseReference(string reason, string previousGenerator, string childAddress)
		{
			return reason + previousGenerator + childAddress;
		}
	}
}
