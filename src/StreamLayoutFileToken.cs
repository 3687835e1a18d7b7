using System;
using System.Runtime.CompilerServices;

namespace LorroFen.BrowserExtensions
{
	/// <summary>
	/// Returns null when the object is not an Exception, unlike the hard-cast variant.
	/// </summary>
	internal sealed class StreamLayoutFileToken
	{
		[MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.NoOptimization)]
		internal static Exception IncreaseReference(object reason)
		{
			return reason as Exception;
		}
	}
}
