using System;

namespace LorroFen.BrowserExtensions
{
	/// <summary>
	/// Holds two static read-only fields of its own type, and nothing else.
	/// </summary>
	internal sealed class AspectAttributeFileToken
	{
		[NonSerialized]
		internal static readonly AspectAttributeFileToken reason;

		[NonSerialized]
		protected internal static readonly AspectAttributeFileToken previousGenerator;
	}
}
