using System;
using System.Text;
using System.Runtime.CompilerServices;

namespace LorroFen.BrowserExtensions
{
	/// <summary>
	/// Holds one static read-only field of its own type. Returns a new StringBuilder.
	/// </summary>
	internal sealed class StringBuilderFactory
	{
		[NonSerialized]
		internal static readonly StringBuilderFactory reason;

		[MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.NoOptimization)]
		internal static StringBuilder Create()
		{
			return new StringBuilder();
		}
	}
}
