/*
 * Carries the outcome of an operation that yields string key-value pairs: the values and an
 * exception, each set once in the constructor and exposed read-only.
 */
namespace LorroFen.BrowserExtensions
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Event data holding a dictionary result and an optional exception.
    /// </summary>
    internal sealed class DictionaryResultEventArgs : EventArgs
    {
        /// <summary>
        /// The fields are internal, so code in this assembly can still change them after
        /// construction.
        /// </summary>
        internal Dictionary<string, string> values;
        internal Exception exception;

        internal DictionaryResultEventArgs(Dictionary<string, string> values, Exception exception)
        {
            this.values = values;
            this.exception = exception;
        }

        public Dictionary<string, string> Values
        {
            get
            {
                return this.values;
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
