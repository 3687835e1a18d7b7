using System.Reflection;
using System.Runtime.CompilerServices;

namespace LorroFen.BrowserExtensions
{
	/// <summary>
	/// Allocates an array of null entries. A negative size throws OverflowException.
	/// </summary>
	internal sealed class ProcessContextFileToken
	{
		[MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.NoOptimization)]
		internal static Assembly[] IncreaseReference(int reason)
		{
			return new Assembly[reason];
		}
	}
}
