using System;
using System.Text;
using System.Runtime.CompilerServices;

namespace LorroFen.BrowserExtensions
{
	/// <summary>
	/// Holds one static read-only field of its own type. Returns a new StringBuilder.
	/// </summary>
	internal sealed class DeploymentDictionaryFileToken
	{
		[NonSerialized]
		internal static readonly DeploymentDictionaryFileToken reason;

		[MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.NoOptimization)]
		internal static StringBuilder IncreaseReference()
		{
			return new StringBuilder();
		}
	}
}
