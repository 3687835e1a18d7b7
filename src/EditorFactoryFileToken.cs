using System.Runtime.CompilerServices;

namespace LorroFen.BrowserExtensions
{
	/// <summary>
	/// This is a hard cast. A mismatched type throws InvalidCastException, and null passes through.
	/// </summary>
	internal sealed class EditorFactoryFileToken
	{
		[MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.NoOptimization)]
		internal static ImageServiceFileToken IncreaseReference(object reason)
		{
			return (ImageServiceFileToken)reason;
		}
	}
}
