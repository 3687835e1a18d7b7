using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace LorroFen.BrowserExtensions
{
	/// <summary>
	/// Returns null unless the object is exactly a string-to-string Dictionary or a subclass of
	/// one.
	/// </summary>
	internal sealed class ComponentFileToken
	{
		[MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.NoOptimization)]
		internal static Dictionary<string, string> IncreaseReference(object reason)
		{
			return reason as Dictionary<string, string>;
		}
	}
}
