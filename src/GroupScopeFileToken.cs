using System;
using System.Runtime.CompilerServices;

namespace LorroFen.BrowserExtensions
{
	/// <summary>
	/// Returns the element count as nuint. A null array throws NullReferenceException.
	/// </summary>
	internal sealed class GroupScopeFileToken
	{
		[MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.NoOptimization)]
		internal static nuint IncreaseReference(AutoFillElement[] reason)
		{
			return (uint)reason.Length;
		}
	}
}
