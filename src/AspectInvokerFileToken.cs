using System;
using System.Runtime.CompilerServices;

namespace LorroFen.BrowserExtensions
{
	/// <summary>
	/// Holds one static read-only field of its own type. Returns the time from the second value to the first.
	/// </summary>
	internal sealed class AspectInvokerFileToken
	{
		[NonSerialized]
		internal static readonly AspectInvokerFileToken reason;

		[MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.NoOptimization)]
		internal static TimeSpan IncreaseReference(ref DateTime reason, DateTime previousGenerator)
		{
			return reason - previousGenerator;
		}
	}
}
