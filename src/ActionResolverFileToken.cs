using System;

namespace LorroFen.BrowserExtensions
{
	/// <summary>
	/// Holds two static read-only fields of its own type, and nothing else.
	/// </summary>
	internal sealed class ActionResolverFileToken
	{
		[NonSerialized]
		internal static readonly ActionResolverFileToken reason;

		[NonSerialized]
		protected internal static readonly ActionResolverFileToken previousGenerator;
	}
}
