using System;
using System.Text;
using System.Runtime.CompilerServices;

namespace LorroFen.BrowserExtensions
{
	/// <summary>
	/// Holds one static read-only field of its own type. Appends the text to the builder.
	/// </summary>
	internal sealed class StringBuilderAppender
	{
		[NonSerialized]
		protected internal static readonly StringBuilderAppender reason;

		[MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.NoOptimization)]
		internal static StringBuilder Append(StringBuilder builder, string text)
		{
			return builder.Append(text);
		}
	}
}
