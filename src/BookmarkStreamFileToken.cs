using RoyalDocumentLibrary;
using System;

namespace LorroFen.BrowserExtensions
{
	/// <summary>
	/// Holds a writable static RoyalDocument field, which is null until it is assigned.
	/// </summary>
	internal sealed class BookmarkStreamFileToken
	{
		[NonSerialized]
		internal static RoyalDocument reason;
	}
}
