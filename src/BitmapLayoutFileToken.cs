using System;
using System.Text;
using System.Runtime.CompilerServices;

namespace LorroFen.BrowserExtensions
{
	/// <summary>
	/// Holds one static read-only field of its own type. Appends the text to the builder.
	/// </summary>
	internal sealed class BitmapLayoutFileToken
	{
		[NonSerialized]
		protected internal static readonly BitmapLayoutFileToken reason;

		[MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.NoOptimization)]
		internal static StringBuilder IncreaseReference(StringBuilder reason, string previousGenerator)
		{
			return reason.Append(previousGenerator);
		}
	}
}
