using System;
using System.Runtime.CompilerServices;

namespace LorroFen.BrowserExtensions
{
	/// <summary>
	/// Returns the runtime handle of ExceptionRecorder.
	/// </summary>
	internal sealed class ActionFactoryFileToken
	{
		[MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.NoOptimization)]
		internal static RuntimeTypeHandle IncreaseReference()
		{
			return typeof(ExceptionRecorder).TypeHandle;
		}
	}
}
