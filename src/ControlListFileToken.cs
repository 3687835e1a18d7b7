using System;
using System.Runtime.CompilerServices;
using System.Collections.Generic;

namespace LorroFen.BrowserExtensions
{
	/// <summary>
	/// Holds one static read-only field of its own type. Removes the id from the cache dictionary.
	/// </summary>
	internal sealed class ControlListFileToken
	{
		[NonSerialized]
		protected internal static readonly ControlListFileToken reason;

		[MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.NoOptimization)]
		internal static bool IncreaseReference(Dictionary<Guid, IconQueueFileToken> reason, Guid previousGenerator)
		{
			return reason.Remove(previousGenerator);
		}
	}
}
