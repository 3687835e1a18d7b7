using System;

namespace LorroFen.BrowserExtensions
{
	/// <summary>
	/// Holds a writable static Type field, which is null until it is assigned.
	/// </summary>
	internal sealed class BitmapConverterFileToken
	{
		[NonSerialized]
		internal static Type reason;
	}
}
