namespace LorroFen.BrowserExtensions.Tests
{
    using System;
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
    }
}
