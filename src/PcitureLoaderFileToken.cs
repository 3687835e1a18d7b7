using System;
using System.Runtime.CompilerServices;

namespace LorroFen.BrowserExtensions
{
	/// <summary>
	/// Returns the object array length as nuint. A null array throws NullReferenceException.
	/// </summary>
	internal sealed class PcitureLoaderFileToken
	{
		[MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.NoOptimization)]
		internal static nuint IncreaseReference(object[] reason)
		{
			return (uint)reason.Length;
		}
	}
}
