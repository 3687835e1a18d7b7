using System;
using System.Runtime.CompilerServices;

namespace LorroFen.BrowserExtensions
{
	/// <summary>
	/// Stands where the code's hidden strings are read by id. They are not decoded here, so every
	/// call throws and the code that needs them fails.
	/// </summary>
	internal sealed class HiddenStrings
	{
		[MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.NoOptimization)]
		internal static string Get(int id)
		{
			throw new NotSupportedException("Hidden string " + id + " is not available.");
		}
	}
}
