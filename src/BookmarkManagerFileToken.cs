using System;
using System.Runtime.CompilerServices;

namespace LorroFen.BrowserExtensions
{
	/// <summary>
	/// Compares two native-sized integers for equality. IntPtr and nint are the same type.
	/// </summary>
	internal sealed class BookmarkManagerFileToken
	{
		[MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.NoOptimization)]
		internal static bool IncreaseReference(IntPtr reason, nint previousGenerator)
		{
			return reason == previousGenerator;
		}
	}
}
