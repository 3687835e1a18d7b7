using System;

namespace LorroFen.BrowserExtensions
{
	/// <summary>
	/// Holds two static read-only fields of its own type, and nothing else.
	/// </summary>
	internal sealed class DatabaseLayoutFileToken
	{
		[NonSerialized]
		internal static readonly DatabaseLayoutFileToken reason;

		[NonSerialized]
		protected internal static readonly DatabaseLayoutFileToken previousGenerator;
	}
}
