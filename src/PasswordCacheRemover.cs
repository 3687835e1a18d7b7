using System;
using System.Runtime.CompilerServices;
using System.Collections.Generic;

namespace LorroFen.BrowserExtensions
{
	/// <summary>
	/// Holds one static read-only field of its own type. Removes the id from the cache dictionary.
	/// </summary>
	internal sealed class PasswordCacheRemover
	{
		[NonSerialized]
		protected internal static readonly PasswordCacheRemover reason;

		[MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.NoOptimization)]
		internal static bool Remove(Dictionary<Guid, CachedPassword> passwords, Guid documentId)
		{
			return passwords.Remove(documentId);
		}
	}
}
