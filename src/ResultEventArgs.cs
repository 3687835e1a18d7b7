/*
 * Carries a boolean outcome and an exception to event handlers; the public constructor fixes both.
 */
namespace LorroFen.BrowserExtensions
{
    using System;

    /// <summary>
    /// Event data holding a boolean result and an optional exception.
    /// </summary>
    internal sealed class ResultEventArgs : EventArgs
    {
        /// <summary>
        /// Internal fields let code in this assembly alter the result after the event args are
        /// built.
        /// </summary>
        internal bool result;
        internal Exception exception;

        public ResultEventArgs(bool result, Exception exception)
        {
            this.result = result;
            this.exception = exception;
        }

        public bool Result
        {
            get
            {
                return this.result;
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
