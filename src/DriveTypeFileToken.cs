using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;

namespace LorroFen.BrowserExtensions
{
	/// <summary>
	/// Returns the process array length as nuint. A null array throws NullReferenceException.
	/// </summary>
	internal sealed class DriveTypeFileToken
	{
		[MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.NoOptimization)]
		internal static nuint IncreaseReference(Process[] reason)
		{
			return (uint)reason.Length;
		}
	}
}
