using System;
using System.Runtime.CompilerServices;
using System.Collections.Generic;

namespace LorroFen.BrowserExtensions
{
	/// <summary>
	/// Holds one static read-only field of its own type. Tells whether the cache dictionary holds the id.
	/// </summary>
	internal sealed class AssistantLoaderFileToken
	{
		[NonSerialized]
		protected internal static readonly AssistantLoaderFileToken reason;

		[MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.NoOptimization)]
		internal static bool IncreaseReference(Dictionary<Guid, IconQueueFileToken> reason, Guid previousGenerator)
		{
			return reason.ContainsKey(previousGenerator);
		}
	}
}
