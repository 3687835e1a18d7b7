using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace LorroFen.BrowserExtensions
{
	/// <summary>
	/// Returns null unless the object is a Dictionary of string to TemplateSiteFileToken, and never
	/// throws.
	/// </summary>
	internal sealed class SelectionServiceFileToken
	{
		[MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.NoOptimization)]
		internal static Dictionary<string, TemplateSiteFileToken> IncreaseReference(object reason)
		{
			return reason as Dictionary<string, TemplateSiteFileToken>;
		}
	}
}
