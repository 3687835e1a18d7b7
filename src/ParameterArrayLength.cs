using System;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace LorroFen.BrowserExtensions
{
	/// <summary>
	/// Returns the parameter count as nuint. A null array throws NullReferenceException.
	/// </summary>
	internal sealed class ParameterArrayLength
	{
		[MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.NoOptimization)]
		internal static nuint Length(ParameterInfo[] parameters)
		{
			return (uint)parameters.Length;
		}
	}
}
