using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace LorroFen.BrowserExtensions
{
	/// <summary>
	/// Holds a writable static list of StackFrame, which is null until it is assigned.
	/// </summary>
	internal sealed class RecordedFrames
	{
		[NonSerialized]
		internal static List<StackFrame> All;
	}
}
