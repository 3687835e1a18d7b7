namespace LorroFen.BrowserExtensions.Tests
{
    using System;
    using System.Net;
    using System.Net.Sockets;
    using System.Threading.Tasks;

    /// <summary>
    /// Serves each request on 127.0.0.1 through the handler given, on a free port.
    /// </summary>
    internal sealed class PageServer : IDisposable
    {
        private readonly HttpListener listener = new HttpListener();

        public PageServer(Action<HttpListenerContext> handler)
        {
            this.Port = FreePort();
            this.listener.Prefixes.Add(this.Url);
            this.listener.Start();
            Task.Run(async () =>
            {
                while (this.listener.IsListening)
                {
                    HttpListenerContext context;
                    try
                    {
                        context = await this.listener.GetContextAsync();
                    }
                    catch (Exception)
                    {
                        return;
                    }

                    _ = Task.Run(() => handler(context));
                }
            });
        }

        public int Port { get; }

        public string Url => "http://127.0.0.1:" + this.Port + "/";

        public static int FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        public void Dispose()
        {
            this.listener.Close();
        }
    }
}
