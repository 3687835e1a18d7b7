using System;
using System.Runtime.CompilerServices;

namespace LorroFen.BrowserExtensions
{
	/// <summary>
	/// Returns the type array length as nuint. A null array throws NullReferenceException.
	/// </summary>
	internal sealed class StoreServiceFileToken
	{
		[MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.NoOptimization)]
		internal static nuint IncreaseReference(Type[] reason)
		{
			return (uint)reason.Length;
		}
	}
}
