namespace LorroFen.BrowserExtensions.Tests
{
    using System;
    using System.Linq;
    using System.Net;
    using System.Net.Sockets;
    using System.Net.WebSockets;
    using System.Text;
    using System.Threading;
    using System.Threading.Tasks;
    using Newtonsoft.Json.Linq;
    using RoyalDocumentLibrary;
    using Xunit;

    public class ServerTests
    {
        [Fact]
        public async Task ServerAnswersRequestsSentOneAfterAnotherAndRefusesConnectionsAfterStop()
        {
            var port = PageServer.FreePort();
            var log = new RoyalLogStoreCompound();
            var server = new BrowserPluginServer(new Sample().Store, log, IPAddress.Loopback, port);
            server.Start();
            try
            {
                using (var client = new ClientWebSocket())
                using (var timeout = new CancellationTokenSource(TimeSpan.FromSeconds(20)))
                {
                    await client.ConnectAsync(new Uri("ws://127.0.0.1:" + port), timeout.Token);
                    // Each request goes out as soon as the reply to the one before has come.
                    for (var i = 0; i < 10; i++)
                    {
                        var requestId = Guid.NewGuid();
                        var request = Encoding.UTF8.GetBytes(Sample.Request(CommandType.GetCredentials, null, requestId));
                        await client.SendAsync(new ArraySegment<byte>(request), WebSocketMessageType.Text, true, timeout.Token);

                        var buffer = new byte[65536];
                        var received = await client.ReceiveAsync(new ArraySegment<byte>(buffer), timeout.Token);
                        var reply = JObject.Parse(Encoding.UTF8.GetString(buffer, 0, received.Count));

                        Assert.True(received.EndOfMessage);
                        Assert.Equal(requestId.ToString(), (string)reply["RequestId"]);
                        Assert.Equal("GetCredentials", (string)reply["Command"]);
                        Assert.Equal(2, Sample.Documents(reply).Count);
                    }

                    await client.CloseAsync(WebSocketCloseStatus.NormalClosure, string.Empty, timeout.Token);
                }
            }
            finally
            {
                server.Stop();
            }

            using (var tcp = new TcpClient())
            {
                Assert.ThrowsAny<SocketException>(() => tcp.Connect(IPAddress.Loopback, port));
            }
        }

        [Fact]
        public async Task ServerKeepsItsRequestLimitExactAfterManyClientsAtOnce()
        {
            const int clients = 16;
            var port = PageServer.FreePort();
            var server = new BrowserPluginServer(new Sample().Store, new RoyalLogStoreCompound(), IPAddress.Loopback, port, clients);
            server.Start();
            try
            {
                // Every client waits for each reply, so no more than the limit are ever in flight.
                await Task.WhenAll(Enumerable.Range(0, clients).Select(async c =>
                {
                    using (var client = await Connect(port))
                    {
                        for (var i = 0; i < 1000; i++)
                            Assert.NotNull(await Ask(client));
                    }
                }));

                // With every request answered, the count of requests in flight is back at zero.
                using (var client = await Connect(port))
                {
                    server.MaxConcurrentRequests = 1;
                    Assert.NotNull(await Ask(client));
                    server.MaxConcurrentRequests = 0;
                    Assert.Null(await Ask(client));
                }
            }
            finally
            {
                server.Stop();
            }
        }

        private static async Task<ClientWebSocket> Connect(int port)
        {
            var client = new ClientWebSocket();
            await client.ConnectAsync(new Uri("ws://127.0.0.1:" + port), CancellationToken.None);
            return client;
        }

        /// <summary>Sends GetCredentials; the reply, or null when none comes within two seconds.</summary>
        private static async Task<string> Ask(ClientWebSocket client)
        {
            var request = Encoding.UTF8.GetBytes(Sample.Request(CommandType.GetCredentials, null, Guid.NewGuid()));
            await client.SendAsync(new ArraySegment<byte>(request), WebSocketMessageType.Text, true, CancellationToken.None);
            var buffer = new byte[65536];
            var receive = client.ReceiveAsync(new ArraySegment<byte>(buffer), CancellationToken.None);
            if (await Task.WhenAny(receive, Task.Delay(2000)) != receive)
                return null;
            return Encoding.UTF8.GetString(buffer, 0, receive.Result.Count);
        }
    }
}
