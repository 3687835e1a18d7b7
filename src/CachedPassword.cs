using System;
using System.Security;

namespace LorroFen.BrowserExtensions
{
    /// <summary>
    /// A single cache entry: the password and the time it was stored. PasswordCacheManager computes
    /// expiry from CacheTime.
    /// </summary>
    internal sealed class CachedPassword
    {
        /// <summary>
        /// Compared against the current time in IsExpired, so it must come from the same clock
        /// source as the current time used there.
        /// </summary>
        private DateTime cacheTime;
        /// <summary>
        /// Holds the reference it is given, with no copy made. Disposing the SecureString elsewhere
        /// also affects this entry.
        /// </summary>
        private SecureString securePassword;

        internal DateTime CacheTime
        {
            get
            {
                try
                {
                    return cacheTime;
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
                    cacheTime = value;
                }
				catch (Exception ex)
				{
                    ExceptionRecorder.Record(ex, this, value);
                    throw;
                }
            }
        }
        internal SecureString SecurePassword
        {
            get
            {
                try
                {
                    return securePassword;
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
                    securePassword = value;
                }
                catch (Exception ex)
                {
                    ExceptionRecorder.Record(ex, this, value);
                    throw;
                }
            }
        }
    }
}
