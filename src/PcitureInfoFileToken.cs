using System;
using System.Runtime.CompilerServices;

namespace LorroFen.BrowserExtensions
{
	/// <summary>
	/// Inequality of native-sized integers. IntPtr and nint are the same type.
	/// </summary>
	internal sealed class PcitureInfoFileToken
	{
		[MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.NoOptimization)]
		internal static bool IncreaseReference(IntPtr reason, nint previousGenerator)
		{
			return reason != previousGenerator;
		}
	}
}
