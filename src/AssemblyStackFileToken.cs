using System;
using System.Runtime.CompilerServices;

namespace LorroFen.BrowserExtensions
{
	/// <summary>
	/// Holds one static read-only field of its own type. Returns the element's result.
	/// </summary>
	internal sealed class AssemblyStackFileToken
	{
		[NonSerialized]
		protected internal static readonly AssemblyStackFileToken reason;

		[MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.NoOptimization)]
		internal static AutoFillResultStates IncreaseReference(AutoFillElement reason)
		{
			return reason.Result;
		}
	}
}
