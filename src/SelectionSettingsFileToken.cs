using System.Net;
using System.Runtime.CompilerServices;

namespace LorroFen.BrowserExtensions
{
	/// <summary>
	/// This is a hard cast. A mismatched type throws InvalidCastException, and null passes through.
	/// </summary>
	internal sealed class SelectionSettingsFileToken
	{
		[MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.NoOptimization)]
		internal static HttpWebRequest IncreaseReference(object reason)
		{
			return (HttpWebRequest)reason;
		}
	}
}
