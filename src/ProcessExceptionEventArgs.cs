/*
 * Event data pairing a process with the exception raised for it, plus a settable flag.
 */
namespace LorroFen.BrowserExtensions
{
    using System;

    internal sealed class ProcessExceptionEventArgs : EventArgs
    {
        internal System.Diagnostics.Process process;
        internal Exception exception;
        internal bool enableRaisingEvents;


        internal ProcessExceptionEventArgs(System.Diagnostics.Process process, Exception exception)
        {
            // EnableRaisingEvents starts false and is the only value with a public setter.
            this.enableRaisingEvents = false;
            this.process = process;
            this.exception = exception;
        }

        public System.Diagnostics.Process Process
        {
            get { return this.process; }
        }

        public Exception Exception
        {
            get { return this.exception; }
        }

        public bool EnableRaisingEvents
        {
            get { return this.enableRaisingEvents; }
            set { this.enableRaisingEvents = value; }
        }
    }
}
