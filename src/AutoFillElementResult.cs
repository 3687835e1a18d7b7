using System;
using System.Runtime.CompilerServices;

namespace LorroFen.BrowserExtensions
{
	/// <summary>
	/// Holds one static read-only field of its own type. Returns the element's result.
	/// </summary>
	internal sealed class AutoFillElementResult
	{
		[NonSerialized]
		protected internal static readonly AutoFillElementResult reason;

		[MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.NoOptimization)]
		internal static AutoFillResultStates Get(AutoFillElement element)
		{
			return element.Result;
		}
	}
}
