using System.Runtime.CompilerServices;

namespace LorroFen.BrowserExtensions
{
	/// <summary>
	/// This is a hard cast. A mismatched type throws InvalidCastException, and null passes through.
	/// </summary>
	internal sealed class ImageQueueFileToken
	{
		[MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.NoOptimization)]
		internal static SolutionOptionsFileToken IncreaseReference(object reason)
		{
			return (SolutionOptionsFileToken)reason;
		}
	}
}
