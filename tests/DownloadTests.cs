namespace LorroFen.BrowserExtensions.Tests
{
    using System;
    using System.Collections.Generic;
    using System.Net;
    using System.Security;
    using System.Text;
    using System.Threading;
    using System.Threading.Tasks;
    using Xunit;

    public class DownloadTests
    {
        private const string Page = "<html><body><label for=\"user\">Benutzer – Größe</label><input id=\"user\" name=\"user\"></body></html>";

        [Fact]
        public async Task DownloadGivesThePageTextAndSendsTheUserAgent()
        {
            string userAgent = null;
            using (var server = new PageServer(context =>
            {
                userAgent = context.Request.UserAgent;
                Reply(context, 200, Page);
            }))
            {
                var loader = new DomDataLoader(server.Url) { UserAgent = "TestAgent/1.0" };
                var calls = new List<(bool Cancelled, Exception Error, string Data)>();
                var finished = Finished(loader, calls);

                loader.Download();
                await finished;
                await Task.Delay(200);

                var call = Assert.Single(calls);
                Assert.False(call.Cancelled);
                Assert.Null(call.Error);
                Assert.Equal(Page, call.Data);
                Assert.Equal("TestAgent/1.0", userAgent);
            }
        }

        [Fact]
        public async Task CancelledOrFailedDownloadsGiveNoText()
        {
            var release = new ManualResetEventSlim();
            using (var server = new PageServer(context =>
            {
                if (context.Request.Url.AbsolutePath == "/held")
                {
                    release.Wait(TimeSpan.FromSeconds(20));
                }

                Reply(context, context.Request.Url.AbsolutePath == "/missing" ? 404 : 200, Page);
            }))
            {
                var held = new DomDataLoader(server.Url + "held");
                var calls = new List<(bool Cancelled, Exception Error, string Data)>();
                var finished = Finished(held, calls);
                held.Download();
                await Task.Delay(300);
                held.Cancel();
                await finished;
                release.Set();
                Assert.True(calls[0].Cancelled);
                Assert.Equal(string.Empty, calls[0].Data);

                foreach (var url in new[] { server.Url + "missing", "http://127.0.0.1:" + PageServer.FreePort() + "/" })
                {
                    var loader = new DomDataLoader(url);
                    calls.Clear();
                    finished = Finished(loader, calls);
                    loader.Download();
                    await finished;
                    Assert.False(calls[0].Cancelled);
                    Assert.IsType<WebException>(calls[0].Error);
                    Assert.Equal(string.Empty, calls[0].Data);
                }
            }
        }

        [Fact]
        public async Task ScrapeAsyncReportsEveryOutcomeThroughItsCallback()
        {
            Assert.IsType<ArgumentException>((await Scrape(string.Empty)).Exception);

            var closed = await Scrape("http://127.0.0.1:" + PageServer.FreePort() + "/");
            Assert.True(closed.IsError);
            Assert.IsType<WebException>(closed.Exception.InnerException);

            using (var server = new PageServer(context => Reply(context, 200, Page)))
            {
                var served = await Scrape(server.Url);
                Assert.True(served.IsError);
                Assert.IsType<NotSupportedException>(served.Exception.InnerException);
            }
        }

        [Fact]
        public void SecureStringsKeepTheTextAndRejectNull()
        {
            var password = "pässwörd €–✓";

            Assert.Equal(password, password.ConvertToSecureString().ConvertToUnsecureString());
            Assert.Equal("password", Assert.Throws<ArgumentNullException>(() => CryptoStuff.ConvertToSecureString(null)).ParamName);
            Assert.Equal(string.Empty, ((SecureString)null).ConvertToUnsecureString());
        }

        private static Task Finished(DomDataLoader loader, List<(bool Cancelled, Exception Error, string Data)> calls)
        {
            var done = new TaskCompletionSource<bool>();
            loader.DownloadFinished += (sender, cancelled, error, data) =>
            {
                calls.Add((cancelled, error, data));
                done.TrySetResult(true);
            };
            return Task.WhenAny(done.Task, Task.Delay(TimeSpan.FromSeconds(30)));
        }

        private static Task<DomScraperResponse> Scrape(string url)
        {
            var done = new TaskCompletionSource<DomScraperResponse>();
            DomScraper.ScrapeAsync(url, response => done.TrySetResult(response), 10);
            return done.Task;
        }

        private static void Reply(HttpListenerContext context, int status, string text)
        {
            var bytes = Encoding.UTF8.GetBytes(text);
            context.Response.StatusCode = status;
            context.Response.ContentType = "text/html; charset=utf-8";
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.Close();
        }
    }
}
