using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.CompilerServices;

namespace LorroFen.BrowserExtensions
{
	/// <summary>
	/// Called in catch blocks that rethrow: records the calling frame in
	/// RecordedFrames.All and the values it held in RecordedValues.ByFrame,
	/// and never throws itself.
	/// </summary>
	internal sealed class ExceptionRecorder
	{
		private static readonly object syncRoot = new object();

		/// <summary>
		/// Frame 1 is the method whose catch block called this one.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.NoOptimization)]
		internal static void Record(Exception exception, params object[] values)
		{
			try
			{
				var frame = new StackFrame(1, false);
				lock (syncRoot)
				{
					RecordedFrames.All ??= new List<StackFrame>();
					RecordedValues.ByFrame ??= new Dictionary<StackFrame, object[]>();
					RecordedFrames.All.Add(frame);
					RecordedValues.ByFrame[frame] = values;
				}
			}
			catch (Exception)
			{
			}
		}
	}
}
