/*
 * Fetches one URL through a replaceable HTTP loader and reports the body as a UTF-8 string through
 * its own DownloadFinished event. Download copies user agent, timeout and URL onto the current
 * DataLoader, subscribes to its completion and starts an asynchronous fetch. The completion
 * handler unsubscribes, merges local and loader cancellation, decodes the bytes and raises the
 * event. Cancel sets a flag that the completion handler reads.
 */
namespace LorroFen.BrowserExtensions
{
    using System;
    using System.Text;
    using RoyalCommon.Utils;

    public class DomDataLoader
    {
        private bool cancelled;

        public const string USERAGENT_CSQUERY = "Mozilla/5.0 (compatible; CsQuery/1.3)";

        private Uri url;

        private string userAgent;

        /// <summary>
        /// Passed to the loader as TimeoutInMilliseconds; stays 0 unless set.
        /// </summary>
        private int timeout;

        private BaseHttpDataLoader dataLoader;

        public DomDataLoader(string url)
            : this(new UriBuilder(url).Uri)
        {
        }

        public DomDataLoader(Uri url)
        {
            this.dataLoader = new ManagedHttpDataLoader();
            // An empty handler keeps the event non-null, so raising it at the end of a download
            // needs no null check.
            this.DownloadFinished += (sender, isCancelled, error, data) => { };

            this.Url = url;
            this.UserAgent = USERAGENT_CSQUERY;
        }

        public Uri Url
        {
            get
            {
                return this.url;
            }

            private set
            {
                this.url = value;
            }
        }

        public string UserAgent
        {
            get
            {
                return this.userAgent;
            }

            set
            {
                this.userAgent = value;
            }
        }

        public int Timeout
        {
            get
            {
                return this.timeout;
            }

            set
            {
                this.timeout = value;
            }
        }

        public BaseHttpDataLoader DataLoader
        {
            get
            {
                return this.dataLoader;
            }

            set
            {
                this.dataLoader = value;
            }
        }

        public void Download()
        {
            this.DataLoader.UserAgent = this.UserAgent;
            this.DataLoader.TimeoutInMilliseconds = this.Timeout;
            this.DataLoader.Url = this.Url;
            // The handler is added here on each download and removed when that download finishes.
            this.DataLoader.AddDownloadFinishedHandler(this.DataLoader_DownloadFinished);
            this.DataLoader.DownLoadDataAsync();
        }

        private void DataLoader_DownloadFinished(object sender, bool cancelled, Exception error, byte[] data)
        {
            if (this.DataLoader != null)
            {
                DataLoader.RemoveDownloadFinishedHandler(DataLoader_DownloadFinished);
            }

            // Either source of cancellation counts: if Cancel was called but the loader reports
            // false, the result is still true.
            var isCancelled = this.cancelled || cancelled;
            string dataString = string.Empty;
            // On cancellation or a loader error the bytes are not decoded and the data stays
            // empty.
            if (!isCancelled && error == null)
            {
                try
                {
                    dataString = Encoding.UTF8.GetString(data);
                }
                catch (Exception e)
                {
                    // A decoding failure is reported as the error, with empty data.
                    error = e;
                }
            }

            this.DownloadFinished(this, isCancelled, error, dataString);
        }

        public void Cancel()
        {
            // The flag is set before CancelAsync so the completion handler sees it.
            this.cancelled = true;
            var dataLoader = this.DataLoader;
            if (dataLoader == null)
            {
                return;
            }

            dataLoader.CancelAsync();
        }

        public event DownloadFinishedHandler DownloadFinished;

        #region Nested Types

        public delegate void DownloadFinishedHandler(object sender, bool cancelled, Exception error, string data);

        #endregion Nested Types
    }
}
