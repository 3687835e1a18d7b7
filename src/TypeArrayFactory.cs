using System;
using System.Runtime.CompilerServices;

namespace LorroFen.BrowserExtensions
{
	/// <summary>
	/// Allocates the stub parameter-type array. A negative size throws OverflowException.
	/// </summary>
	internal sealed class TypeArrayFactory
	{
		[MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.NoOptimization)]
		internal static Type[] Create(int length)
		{
			return new Type[length];
		}
	}
}
