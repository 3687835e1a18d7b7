using System;
using System.Text;
using System.Runtime.CompilerServices;

namespace LorroFen.BrowserExtensions
{
	/// <summary>
	/// Holds one static read-only field of its own type. Returns a new StringBuilder with that capacity.
	/// </summary>
	internal sealed class CommandTableFileToken
	{
		[NonSerialized]
		internal static readonly CommandTableFileToken reason;

		[MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.NoOptimization)]
		internal static StringBuilder IncreaseReference(int reason)
		{
			return new StringBuilder(reason);
		}
	}
}
