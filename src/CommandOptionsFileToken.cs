using System;
using System.Runtime.CompilerServices;

namespace LorroFen.BrowserExtensions
{
	/// <summary>
	/// Holds one static read-only field of its own type. Concatenates two strings.
	/// </summary>
	internal sealed class CommandOptionsFileToken
	{
		[NonSerialized]
		internal static readonly CommandOptionsFileToken reason;

		[MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.NoOptimization)]
		internal static string IncreaseReference(string reason, string previousGenerator)
		{
			return string.Concat(reason, previousGenerator);
		}
	}
}
