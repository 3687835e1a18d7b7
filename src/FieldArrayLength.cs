using System;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace LorroFen.BrowserExtensions
{
	/// <summary>
	/// Returns the array length widened to nuint. A null array throws NullReferenceException.
	/// </summary>
	internal sealed class FieldArrayLength
	{
		[MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.NoOptimization)]
		internal static nuint Length(FieldInfo[] fields)
		{
			return (uint)fields.Length;
		}
	}
}
