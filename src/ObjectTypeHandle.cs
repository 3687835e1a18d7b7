using System;
using System.Runtime.CompilerServices;

namespace LorroFen.BrowserExtensions
{
	/// <summary>
	/// Returns the handle of System.Object, which is used as the receiver type for reference-type
	/// stubs.
	/// </summary>
	internal sealed class ObjectTypeHandle
	{
		[MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.NoOptimization)]
		internal static RuntimeTypeHandle Get()
		{
			return typeof(object).TypeHandle;
		}
	}
}
