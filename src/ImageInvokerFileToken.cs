using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.CompilerServices;

namespace LorroFen.BrowserExtensions
{
	/// <summary>
	/// Returns null unless the object is a List of StackFrame, and never throws on a type mismatch.
	/// </summary>
	internal sealed class ImageInvokerFileToken
	{
		[MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.NoOptimization)]
		internal static List<StackFrame> IncreaseReference(object reason)
		{
			return reason as List<StackFrame>;
		}
	}
}
