using System;
using System.Runtime.CompilerServices;

namespace LorroFen.BrowserExtensions
{
	/// <summary>
	/// Holds one static read-only field of its own type. Returns the time from the second value to the first.
	/// </summary>
	internal sealed class DateTimeDifference
	{
		[NonSerialized]
		internal static readonly DateTimeDifference reason;

		[MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.NoOptimization)]
		internal static TimeSpan Subtract(ref DateTime later, DateTime earlier)
		{
			return later - earlier;
		}
	}
}
