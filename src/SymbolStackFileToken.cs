using System;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace LorroFen.BrowserExtensions
{
	/// <summary>
	/// Returns the property array length as nuint. A null array throws NullReferenceException.
	/// </summary>
	internal sealed class SymbolStackFileToken
	{
		[MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.NoOptimization)]
		internal static nuint IncreaseReference(PropertyInfo[] reason)
		{
			return (uint)reason.Length;
		}
	}
}
