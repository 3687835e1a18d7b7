using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace LorroFen.BrowserExtensions
{
	/// <summary>
	/// Holds a writable static dictionary keyed by StackFrame, which is null until it is assigned.
	/// </summary>
	internal sealed class RecordedValues
	{
		[NonSerialized]
		internal static Dictionary<StackFrame, object[]> ByFrame;
	}
}
