using System;
using System.Runtime.CompilerServices;

namespace LorroFen.BrowserExtensions
{
	/// <summary>
	/// Returns the element count as nuint. A null array throws NullReferenceException.
	/// </summary>
	internal sealed class AutoFillElementCount
	{
		[MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.NoOptimization)]
		internal static nuint Length(AutoFillElement[] elements)
		{
			return (uint)elements.Length;
		}
	}
}
