using System;
using System.Runtime.CompilerServices;

namespace LorroFen.BrowserExtensions
{
	/// <summary>
	/// This is a hard cast. A mismatched type throws InvalidCastException, and null passes through.
	/// </summary>
	internal sealed class PackageServiceFileToken
	{
		[MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.NoOptimization)]
		internal static Exception IncreaseReference(object reason)
		{
			return (Exception)reason;
		}
	}
}
