using System;

namespace LorroFen.BrowserExtensions
{
	/// <summary>
	/// Holds a writable static object field, which is null until it is assigned.
	/// </summary>
	internal sealed class ConnectionTreeFileToken
	{
		[NonSerialized]
		internal static object reason;
	}
}
