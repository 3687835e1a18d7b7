// Stand-in for RoyalCommon.Utils, the host application's HTTP loader, which is not published.
// Only the members that the project calls; the HTTP work is handed on to HttpWebRequest.
namespace RoyalCommon.Utils
{
    using System;
    using System.IO;
    using System.Net;
    using System.Threading.Tasks;

    public delegate void DownloadFinishedHandler(object sender, bool cancelled, Exception error, byte[] data);

    public abstract class BaseHttpDataLoader
    {
        private event DownloadFinishedHandler DownloadFinished;

        public string UserAgent { get; set; }

        /// <summary>
        /// 0 keeps the platform's default timeout.
        /// </summary>
        public int TimeoutInMilliseconds { get; set; }

        public Uri Url { get; set; }

        public void AddDownloadFinishedHandler(DownloadFinishedHandler handler)
        {
            this.DownloadFinished += handler;
        }

        public void RemoveDownloadFinishedHandler(DownloadFinishedHandler handler)
        {
            this.DownloadFinished -= handler;
        }

        public abstract void DownLoadDataAsync();

        public abstract void CancelAsync();

        protected void OnDownloadFinished(bool cancelled, Exception error, byte[] data)
        {
            this.DownloadFinished?.Invoke(this, cancelled, error, data);
        }
    }

    public class ManagedHttpDataLoader : BaseHttpDataLoader
    {
        private HttpWebRequest request;
        private bool cancelled;

        public override void DownLoadDataAsync()
        {
            var request = (HttpWebRequest)WebRequest.Create(this.Url);
            request.UserAgent = this.UserAgent;
            if (this.TimeoutInMilliseconds > 0)
            {
                request.Timeout = request.ReadWriteTimeout = this.TimeoutInMilliseconds;
            }

            this.cancelled = false;
            this.request = request;
            Task.Run(() =>
            {
                byte[] data = null;
                Exception error = null;
                try
                {
                    using (var response = request.GetResponse())
                    using (var stream = response.GetResponseStream())
                    using (var buffer = new MemoryStream())
                    {
                        stream.CopyTo(buffer);
                        data = buffer.ToArray();
                    }
                }
                catch (Exception exception)
                {
                    error = exception;
                }

                var cancelled = this.cancelled;
                this.OnDownloadFinished(cancelled, cancelled ? null : error, cancelled ? null : data);
            });
        }

        public override void CancelAsync()
        {
            this.cancelled = true;
            this.request?.Abort();
        }
    }
}
