using System;
using System.Runtime.CompilerServices;

namespace LorroFen.BrowserExtensions
{
	/// <summary>
	/// Returns the integer constants that the code reads by id. Only the ids on the password cache's
	/// and AutoFillResult.Success's paths are known; any other id throws.
	/// </summary>
	internal sealed class HiddenNumbers
	{
		[MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.NoOptimization)]
		internal static int Get(int id)
		{
			switch (id)
			{
				case 760:
					return PasswordCacheManager.DefaultExpireSeconds;
				case 704:
				case 712:
				case 716:
				case 720:
				case 724:
				case 756:
					return 0;
				case 708:
				case 736:
				case 744:
				case 748:
				case 752:
					return 1;
				case 728:
					return (int)AutoFillResultStates.Found;
				case 732:
					return (int)AutoFillMode.CssSelector;
				case 740:
					return (int)AutoFillMode.Name;
				default:
					throw new ArgumentOutOfRangeException(nameof(id), id, "Unknown constant id.");
			}
		}
	}
}
