using System.Reflection;
using System.Runtime.CompilerServices;

namespace LorroFen.BrowserExtensions
{
	/// <summary>
	/// This is a hard cast that the constructor binders rely on. A MethodInfo input throws
	/// InvalidCastException.
	/// </summary>
	internal sealed class ConstructorInfoCast
	{
		[MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.NoOptimization)]
		internal static ConstructorInfo Cast(object value)
		{
			return (ConstructorInfo)value;
		}
	}
}
