using System;
using System.Runtime.CompilerServices;

namespace LorroFen.BrowserExtensions
{
	/// <summary>
	/// Returns null when the object does not implement IDisposable.
	/// </summary>
	internal sealed class OutlineProviderFileToken
	{
		[MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.NoOptimization)]
		internal static IDisposable IncreaseReference(object reason)
		{
			return reason as IDisposable;
		}
	}
}
