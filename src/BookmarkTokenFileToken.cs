using System;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace LorroFen.BrowserExtensions
{
	/// <summary>
	/// Returns the parameter count as nuint. A null array throws NullReferenceException.
	/// </summary>
	internal sealed class BookmarkTokenFileToken
	{
		[MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.NoOptimization)]
		internal static nuint IncreaseReference(ParameterInfo[] reason)
		{
			return (uint)reason.Length;
		}
	}
}
