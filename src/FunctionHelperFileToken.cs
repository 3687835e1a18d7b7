using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace LorroFen.BrowserExtensions
{
	/// <summary>
	/// This is a hard cast to TreeNodeContextFileToken. A mismatch throws InvalidCastException.
	/// </summary>
	internal sealed class FunctionHelperFileToken
	{
		[MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.NoOptimization)]
		internal static TreeNodeContextFileToken IncreaseReference(object reason)
		{
			return (TreeNodeContextFileToken)reason;
		}
	}
}
