using RoyalDocumentLibrary;
using System.Runtime.CompilerServices;

namespace LorroFen.BrowserExtensions
{
	/// <summary>
	/// Returns null for input that is not a RoyalDocument, and never throws.
	/// </summary>
	internal sealed class AssemblyTreeFileToken
	{
		[MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.NoOptimization)]
		internal static RoyalDocument IncreaseReference(object reason)
		{
			return reason as RoyalDocument;
		}
	}
}
