using System;

namespace LorroFen.BrowserExtensions
{
	/// <summary>
	/// Holds two static read-only fields of its own type, and nothing else.
	/// </summary>
	internal sealed class AssemblyTokenFileToken
	{
		[NonSerialized]
		protected internal static readonly AssemblyTokenFileToken reason;

		[NonSerialized]
		internal static readonly AssemblyTokenFileToken previousGenerator;
	}
}
