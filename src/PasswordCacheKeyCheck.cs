using System;
using System.Runtime.CompilerServices;
using System.Collections.Generic;

namespace LorroFen.BrowserExtensions
{
	/// <summary>
	/// Holds one static read-only field of its own type. Tells whether the cache dictionary holds the id.
	/// </summary>
	internal sealed class PasswordCacheKeyCheck
	{
		[NonSerialized]
		protected internal static readonly PasswordCacheKeyCheck reason;

		[MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.NoOptimization)]
		internal static bool ContainsKey(Dictionary<Guid, CachedPassword> passwords, Guid documentId)
		{
			return passwords.ContainsKey(documentId);
		}
	}
}
