using System;

namespace LorroFen.BrowserExtensions
{
	/// <summary>
	/// Holds one static read-only field of its own type, and nothing else.
	/// </summary>
	internal sealed class AddinFileToken
	{
		[NonSerialized]
		protected internal static readonly AddinFileToken reason;
	}
}
