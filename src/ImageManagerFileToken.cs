using System;
using System.Runtime.CompilerServices;

namespace LorroFen.BrowserExtensions
{
	/// <summary>
	/// Returns the runtime handle of BrowserPluginUtils.
	/// </summary>
	internal sealed class ImageManagerFileToken
	{
		[MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.NoOptimization)]
		internal static RuntimeTypeHandle IncreaseReference()
		{
			return typeof(BrowserPluginUtils).TypeHandle;
		}
	}
}
