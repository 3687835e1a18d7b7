using System;
using System.Runtime.CompilerServices;

namespace LorroFen.BrowserExtensions
{
	/// <summary>
	/// Returns the array length as nuint. A null array throws NullReferenceException.
	/// </summary>
	internal sealed class AssistantStackFileToken
	{
		[MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.NoOptimization)]
		internal static nuint IncreaseReference(string[] reason)
		{
			return (uint)reason.Length;
		}
	}
}
