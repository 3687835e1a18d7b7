using System;
using System.Runtime.CompilerServices;

namespace LorroFen.BrowserExtensions
{
	/// <summary>
	/// Returns the byte count as nuint. A null array throws NullReferenceException.
	/// </summary>
	internal sealed class GroupStreamFileToken
	{
		[MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.NoOptimization)]
		internal static nuint IncreaseReference(byte[] reason)
		{
			return (uint)reason.Length;
		}
	}
}
