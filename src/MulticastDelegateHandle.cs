using System;
using System.Runtime.CompilerServices;

namespace LorroFen.BrowserExtensions
{
	/// <summary>
	/// Returns the MulticastDelegate handle that the binder static constructors check.
	/// </summary>
	internal sealed class MulticastDelegateHandle
	{
		[MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.NoOptimization)]
		internal static RuntimeTypeHandle Get()
		{
			return typeof(MulticastDelegate).TypeHandle;
		}
	}
}
