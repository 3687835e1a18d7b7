using System;
using System.Runtime.CompilerServices;

namespace LorroFen.BrowserExtensions
{
	/// <summary>
	/// Returns the array length as nuint. A null array throws NullReferenceException.
	/// </summary>
	internal sealed class AspectTableFileToken
	{
		[MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.NoOptimization)]
		internal static nuint IncreaseReference(char[] reason)
		{
			return (uint)reason.Length;
		}
	}
}
