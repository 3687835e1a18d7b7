using System.Runtime.CompilerServices;

namespace LorroFen.BrowserExtensions
{
	/// <summary>
	/// This is a hard cast. A null input returns null, and any other type throws
	/// InvalidCastException.
	/// </summary>
	internal sealed class ActionLoaderFileToken
	{
		[MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.NoOptimization)]
		internal static SymbolInvokerFileToken IncreaseReference(object reason)
		{
			return (SymbolInvokerFileToken)reason;
		}
	}
}
