namespace LorroFen.BrowserExtensions;

using RoyalDocumentLibrary;
using System;
using System.Collections.Generic;
using System.Security;

internal sealed class PasswordCacheManager
{
	/// <summary>
	/// Default lifetime of a cached password, in seconds: 300 is five minutes.
	/// </summary>
	internal const int DefaultExpireSeconds = 300;
	/// <summary>
	/// Keyed by document id, with at most one entry per document. This Dictionary is not
	/// synchronized, so concurrent callers need outside locking.
	/// </summary>
	private readonly Dictionary<Guid, CachedPassword> passwords = new ();
	private int expireAfterSeconds = HiddenNumbers.Get(760);

	internal PasswordCacheManager()
	{
	}
	
	public int ExpireAfterSeconds
	{
		get
		{
			try
			{
				return expireAfterSeconds;
			}
			catch (Exception ex)
			{
				ExceptionRecorder.Record(ex, this);
				throw;
			}
		}
		set
		{
			try
			{
				expireAfterSeconds = value;
			}
			catch (Exception ex)
			{
				ExceptionRecorder.Record(ex, this, value);
				throw;
			}
		}
	}
		
	/// <summary>
	/// The RoyalDocument overloads map the document to its id and delegate to the Guid versions, so
	/// both forms reach the same entry.
	/// </summary>
	internal CachedPassword GetPassword(RoyalDocument document)
	{
		try
		{
			return GetPassword(DocumentIdReader.GetId(document));
		}
		catch (Exception ex)
		{
			ExceptionRecorder.Record(ex, this, document);
			throw;
		}
	}
	 
	/// <summary>
	/// Expiry is lazy. An expired entry is removed only when it is read here, and until then it
	/// stays in memory.
	/// </summary>
	internal CachedPassword GetPassword(Guid documentId)
	{
		CachedPassword entry = default;
		try
		{
			PasswordCacheLookup.TryGetValue(passwords, documentId, ref entry);
			if (entry != null)
			{
				if (IsExpired(entry))
				{
					RemovePassword(documentId);
					// An expired entry is removed before the method returns.
					return FormDesignerFileToken.reason;
				}
			}
			
			return entry;
		}
		catch (Exception ex)
		{
			ExceptionRecorder.Record(ex, this, documentId, entry);
			throw;
		}
	}
	
	/// <summary>
	/// Compares the time since CacheTime against ExpireAfterSeconds, with an entry counting as
	/// expired from that many seconds on. Example: with a 300-second limit, an entry cached 300 s
	/// ago is expired, and one cached 299 s ago is not.
	/// </summary>
	internal bool IsExpired(CachedPassword entry)
	{
		TimeSpan elapsed = default;
		DateTime now = default;
		try
		{
			now = LocalClock.Now();
			elapsed = DateTimeDifference.Subtract(ref now, entry.CacheTime);
			return (TimeSpanSeconds.TotalSeconds(ref elapsed) >= ExpireAfterSeconds ? 0 : 1) == HiddenNumbers.Get(756);
		}
		catch (Exception ex)
		{
			ExceptionRecorder.Record(ex, this, entry, elapsed, now);
			throw;
		}
	}
	
	internal void RemovePassword(RoyalDocument document)
	{
		try
		{
			RemovePassword(DocumentIdReader.GetId(document));
		}
		catch (Exception ex)
		{
			ExceptionRecorder.Record(ex, this, document);
			throw;
		}
	}
	
	internal void RemovePassword(Guid documentId)
	{
		try
		{
			// The key is checked before removal, so removing an absent id does nothing.
			if (PasswordCacheKeyCheck.ContainsKey(passwords, documentId))
			{
				PasswordCacheRemover.Remove(passwords, documentId);
			}
		}
		catch (Exception ex)
		{
			ExceptionRecorder.Record(ex, this, documentId);
			throw;
		}
	}

	internal void SetPassword(RoyalDocument document, string password)
	{
		try
		{
			SetPassword(DocumentIdReader.GetId(document), password);
		}
		catch (Exception ex)
		{
			ExceptionRecorder.Record(ex, this, document, password);
			throw;
		}
	}
	
	internal void SetPassword(Guid documentId, string password)
	{
		try
		{
			// Converts the plain string into a SecureString before caching. The cache itself never
			// holds the plain string.
			SetPassword(documentId, SecureStringConverter.ToSecureString(password));
		}
		catch (Exception ex)
		{
			ExceptionRecorder.Record(ex, this, documentId, password);
			throw;
		}
	}
	
	internal void SetPassword(RoyalDocument document, SecureString password)
	{
		try
		{
			SetPassword(DocumentIdReader.GetId(document), password);
		}
		catch (Exception ex)
		{
			ExceptionRecorder.Record(ex, this, document, password);
			throw;
		}
	}
	
	internal void SetPassword(Guid documentId, SecureString password)
	{
		try
		{
			CachedPassword entry = new ();
			entry.SecurePassword = password;
			// Stamps the entry at insertion time. Storing again under the same id restarts the
			// expiry countdown.
			entry.CacheTime = LocalClock.Now();
			SetPassword(documentId, entry);
		}
		catch (Exception ex)
		{
			ExceptionRecorder.Record(ex, this, documentId, password);
			throw;
		}
	}

	internal void SetPassword(Guid documentId, CachedPassword entry)
	{
		try
		{
			// Adds or replaces the entry for this id. A previous SecureString is dropped from the
			// dictionary but not disposed here.
			PasswordCacheWriter.SetValue(passwords, documentId, entry);
		}
		catch (Exception ex)
		{
			ExceptionRecorder.Record(ex, this, documentId, entry);
			throw;
		}
	}
}
