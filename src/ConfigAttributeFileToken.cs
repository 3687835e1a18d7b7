using System;

namespace LorroFen.BrowserExtensions
{
	/// <summary>
	/// Holds a writable static string, which is null until it is assigned.
	/// </summary>
	internal sealed class ConfigAttributeFileToken
	{
		[NonSerialized]
		internal static string reason;
	}
}
