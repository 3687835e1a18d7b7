using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.CompilerServices;

namespace LorroFen.BrowserExtensions
{
	/// <summary>
	/// Returns null unless the object is a Dictionary keyed by StackFrame with object array values.
	/// </summary>
	internal sealed class QueueStackFileToken
	{
		[MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.NoOptimization)]
		internal static Dictionary<StackFrame, object[]> IncreaseReference(object reason)
		{
			return reason as Dictionary<StackFrame, object[]>;
		}
	}
}
