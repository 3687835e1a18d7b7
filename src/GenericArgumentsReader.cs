using System;
using System.Runtime.CompilerServices;
using System.Reflection;

namespace LorroFen.BrowserExtensions
{
	/// <summary>
	/// Holds one static read-only field of its own type. Returns the method's generic arguments.
	/// </summary>
	internal sealed class GenericArgumentsReader
	{
		[NonSerialized]
		protected internal static readonly GenericArgumentsReader reason;

		[MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.NoOptimization)]
		internal static Type[] Get(MethodBase method)
		{
			return method.GetGenericArguments();
		}
	}
}
