namespace LorroFen.BrowserExtensions
{
    using System;
    using System.Net;

    /// <summary>
    /// Event data holding a web request and the exception that occurred for it.
    /// </summary>
    internal sealed class WebRequestErrorEventArgs : EventArgs
    {
        /// <summary>
        /// Fields and read-only properties expose the same values; the properties give outside
        /// readers access without letting them change anything.
        /// </summary>
        internal HttpWebRequest request;
        internal Exception exception;

        /// <summary>
        /// Either argument may be null; nothing is checked here.
        /// </summary>
        internal WebRequestErrorEventArgs(HttpWebRequest request, Exception exception)
        {
            this.request = request;
            this.exception = exception;
        }

        public HttpWebRequest Request
        {
            get
            {
                return this.request;
            }
        }

        public Exception Exception
        {
            get
            {
                return this.exception;
            }
        }
    }
}
