namespace LorroFen.BrowserExtensions;

using RoyalDocumentLibrary;
using System;
using System.Collections.Generic;
using System.Security;

internal sealed class AddinSiteFileToken
{
	/// <summary>
	/// Default lifetime of a cached password, in seconds: 300 is five minutes.
	/// </summary>
	internal const int DefaultExpireSeconds = 300;
	/// <summary>
	/// Keyed by document id, with at most one entry per document. This Dictionary is not
	/// synchronized, so concurrent callers need outside locking.
	/// </summary>
	private readonly Dictionary<Guid, IconQueueFileToken> passwords = new ();
	private int expireAfterSeconds = AddinInfoFileToken.IncreaseReference(760);

	internal AddinSiteFileToken()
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
				OptionsInvokerFileToken.IncreaseReference(ex, this);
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
				OptionsInvokerFileToken.QuoteAspect(ex, this, value);
				throw;
			}
		}
	}
		
	/// <summary>
	/// The RoyalDocument overloads map the document to its id and delegate to the Guid versions, so
	/// both forms reach the same entry.
	/// </summary>
	internal IconQueueFileToken GetPassword(RoyalDocument document)
	{
		try
		{
			return GetPassword(ToolbarLoaderFileToken.IncreaseReference(document));
		}
		catch (Exception ex)
		{
			OptionsInvokerFileToken.QuoteAspect(ex, this, document);
			throw;
		}
	}
	 
	/// <summary>
	/// Expiry is lazy. An expired entry is removed only when it is read here, and until then it
	/// stays in memory.
	/// </summary>
	internal IconQueueFileToken GetPassword(Guid documentId)
	{
		IconQueueFileToken entry = default;
		try
		{
			NodeProviderFileToken.IncreaseReference(passwords, documentId, ref entry);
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
			OptionsInvokerFileToken.ListSymbol(ex, this, documentId, entry);
			throw;
		}
	}
	
	/// <summary>
	/// Compares the time since CacheTime against ExpireAfterSeconds, with an entry counting as
	/// expired from that many seconds on. Example: with a 300-second limit, an entry cached 300 s
	/// ago is expired, and one cached 299 s ago is not.
	/// </summary>
	internal bool IsExpired(IconQueueFileToken entry)
	{
		TimeSpan elapsed = default;
		DateTime now = default;
		try
		{
			now = MenuEventArgsFileToken.IncreaseReference();
			elapsed = AspectInvokerFileToken.IncreaseReference(ref now, entry.CacheTime);
			return (MethodStackFileToken.IncreaseReference(ref elapsed) >= ExpireAfterSeconds ? 0 : 1) == AddinInfoFileToken.IncreaseReference(756);
		}
		catch (Exception ex)
		{
			OptionsInvokerFileToken.Reduce(ex, this, entry, elapsed, now);
			throw;
		}
	}
	
	internal void RemovePassword(RoyalDocument document)
	{
		try
		{
			RemovePassword(ToolbarLoaderFileToken.IncreaseReference(document));
		}
		catch (Exception ex)
		{
			OptionsInvokerFileToken.QuoteAspect(ex, this, document);
			throw;
		}
	}
	
	internal void RemovePassword(Guid documentId)
	{
		try
		{
			// The key is checked before removal, so removing an absent id does nothing.
			if (AssistantLoaderFileToken.IncreaseReference(passwords, documentId))
			{
				ControlListFileToken.IncreaseReference(passwords, documentId);
			}
		}
		catch (Exception ex)
		{
			OptionsInvokerFileToken.QuoteAspect(ex, this, documentId);
			throw;
		}
	}

	internal void SetPassword(RoyalDocument document, string password)
	{
		try
		{
			SetPassword(ToolbarLoaderFileToken.IncreaseReference(document), password);
		}
		catch (Exception ex)
		{
			OptionsInvokerFileToken.ListSymbol(ex, this, document, password);
			throw;
		}
	}
	
	internal void SetPassword(Guid documentId, string password)
	{
		try
		{
			// Converts the plain string into a SecureString before caching. The cache itself never
			// holds the plain string.
			SetPassword(documentId, StubResolverFileToken.IncreaseReference(password));
		}
		catch (Exception ex)
		{
			OptionsInvokerFileToken.ListSymbol(ex, this, documentId, password);
			throw;
		}
	}
	
	internal void SetPassword(RoyalDocument document, SecureString password)
	{
		try
		{
			SetPassword(ToolbarLoaderFileToken.IncreaseReference(document), password);
		}
		catch (Exception ex)
		{
			OptionsInvokerFileToken.ListSymbol(ex, this, document, password);
			throw;
		}
	}
	
	internal void SetPassword(Guid documentId, SecureString password)
	{
		try
		{
			Guid key = documentId;
			IconQueueFileToken entry = new ();
			entry.SecurePassword = password;
			// Stamps the entry at insertion time. Storing again under the same id restarts the
			// expiry countdown.
			entry.CacheTime = MenuEventArgsFileToken.IncreaseReference();
			SetPassword(key, entry);
		}
		catch (Exception ex)
		{
			OptionsInvokerFileToken.ListSymbol(ex, this, documentId, password);
			throw;
		}
	}

	internal void SetPassword(Guid documentId, IconQueueFileToken entry)
	{
		try
		{
			// Adds or replaces the entry for this id. A previous SecureString is dropped from the
			// dictionary but not disposed here.
			MenuEditorFileToken.IncreaseReference(passwords, documentId, entry);
		}
		catch (Exception ex)
		{
			OptionsInvokerFileToken.ListSymbol(ex, this, documentId, entry);
			throw;
		}
	}
}
