using System;

namespace LorroFen.BrowserExtensions
{
	/// <summary>
	/// Holds two static read-only fields of its own type, and nothing else.
	/// </summary>
	internal sealed class DatabaseResolverFileToken
	{
		[NonSerialized]
		internal static readonly DatabaseResolverFileToken reason;

		[NonSerialized]
		protected internal static readonly DatabaseResolverFileToken previousGenerator;
	}
}
