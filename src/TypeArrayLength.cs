using System;
using System.Runtime.CompilerServices;

namespace LorroFen.BrowserExtensions
{
	/// <summary>
	/// Returns the type array length as nuint. A null array throws NullReferenceException.
	/// </summary>
	internal sealed class TypeArrayLength
	{
		[MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.NoOptimization)]
		internal static nuint Length(Type[] types)
		{
			return (uint)types.Length;
		}
	}
}
