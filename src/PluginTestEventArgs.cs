/*
 * Carries a test's outcome flags and text results. Completed and Error have no setters, so they
 * can change only through their internal fields, which only code in this assembly can reach.
 */
using System;

namespace LorroFen.BrowserExtensions
{
    internal sealed class PluginTestEventArgs : System.EventArgs
    {
        public bool Completed { get { return this.completed; } }

        public bool Cancel { get { return this.cancel; } set { this.cancel = value; } }

        public bool Handled { get { return this.handled; } set { this.handled = value; } }

        public Exception Error { get { return this.error; } }

        /// <summary>
        /// These two properties front static fields, so setting either one on any instance changes
        /// it for every instance.
        /// </summary>
        public bool LoggingEnabled { get { return loggingEnabled; } set { loggingEnabled = value; } }

        public bool VerboseEnabled { get { return verboseEnabled; } set { verboseEnabled = value; } }

        internal bool completed;
        internal bool cancel;
        internal bool handled;
        internal Exception error;
        internal static bool loggingEnabled;
        internal static bool verboseEnabled;

        public PluginTestEventArgs()
        {
        }

        static PluginTestEventArgs()
        {
            // Any nonzero value from HiddenNumbers.Get turns the flag on, and zero leaves it off.
            loggingEnabled = HiddenNumbers.Get(1696) != 0;
            verboseEnabled = HiddenNumbers.Get(1700) != 0;
        }

        public string Text;

        public string FirstResult;

        public string SecondResult;
    }
}
