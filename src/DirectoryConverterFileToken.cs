using RoyalDocumentLibrary;
using System.Runtime.CompilerServices;

namespace LorroFen.BrowserExtensions
{
	/// <summary>
	/// Returns null for input that is not a RoyalCredential, and never throws.
	/// </summary>
	internal sealed class DirectoryConverterFileToken
	{
		[MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.NoOptimization)]
		internal static RoyalCredential IncreaseReference(object reason)
		{
			return reason as RoyalCredential;
		}
	}
}
