using System.Reflection;
using System.Runtime.CompilerServices;

namespace LorroFen.BrowserExtensions
{
	/// <summary>
	/// This is a hard cast that the constructor binders rely on. A MethodInfo input throws
	/// InvalidCastException.
	/// </summary>
	internal sealed class NetworkCollectionFileToken
	{
		[MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.NoOptimization)]
		internal static ConstructorInfo IncreaseReference(object reason)
		{
			return (ConstructorInfo)reason;
		}
	}
}
