// Stand-in for the Fleck WebSocket server library, which no package registry serves here.
// Only the members that the project calls: a loopback WebSocket server that does the RFC 6455
// handshake itself and hands the framing on to System.Net.WebSockets.WebSocketProtocol.
namespace Fleck
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Net;
    using System.Net.Sockets;
    using System.Net.WebSockets;
    using System.Security.Cryptography;
    using System.Text;
    using System.Threading;
    using System.Threading.Tasks;

    public enum LogLevel
    {
        Debug,
        Info,
        Warn,
        Error
    }

    public static class FleckLog
    {
        public static LogLevel Level = LogLevel.Info;

        public static Action<LogLevel, string, Exception> LogAction = (level, message, exception) => Console.WriteLine("{0} {1} {2}", level, message, exception);

        internal static void Write(LogLevel level, string message, Exception exception = null)
        {
            if (level >= Level)
            {
                LogAction?.Invoke(level, message, exception);
            }
        }
    }

    public interface IWebSocketConnection
    {
        Action OnOpen { get; set; }

        Action OnClose { get; set; }

        Action<string> OnMessage { get; set; }

        Action<Exception> OnError { get; set; }

        WebSocketConnectionInfo ConnectionInfo { get; }

        Task Send(string message);
    }

    public class WebSocketConnectionInfo
    {
        public string ClientIpAddress { get; internal set; }

        public int ClientPort { get; internal set; }
    }

    public class WebSocketServer : IDisposable
    {
        private const string AcceptKeyGuid = "258EAFA5-E914-47DA-95CA-C5AB0DC85B11";

        private readonly string location;
        private readonly TcpListener listener;
        private readonly List<WebSocketConnection> connections = new List<WebSocketConnection>();

        public WebSocketServer(string location)
        {
            this.location = location;
            var uri = new Uri(location);
            this.listener = new TcpListener(IPAddress.Parse(uri.Host), uri.Port);
        }

        public Socket ListenerSocket { get; private set; }

        public void Start(Action<IWebSocketConnection> config)
        {
            this.listener.Start();
            this.ListenerSocket = this.listener.Server;
            FleckLog.Write(LogLevel.Info, "Server started at " + this.location);
            Task.Run(() => this.AcceptLoop(config));
        }

        public void Dispose()
        {
            this.listener.Stop();
            lock (this.connections)
            {
                foreach (var connection in this.connections)
                {
                    connection.Close();
                }
            }
        }

        private async Task AcceptLoop(Action<IWebSocketConnection> config)
        {
            while (true)
            {
                TcpClient client;
                try
                {
                    client = await this.listener.AcceptTcpClientAsync();
                }
                catch (Exception exception)
                {
                    FleckLog.Write(LogLevel.Debug, "Listener stopped at " + this.location, exception);
                    return;
                }

                var connection = new WebSocketConnection(client);
                lock (this.connections)
                {
                    this.connections.Add(connection);
                }

                _ = Task.Run(() => connection.Run(config)).ContinueWith(run =>
                {
                    lock (this.connections)
                    {
                        this.connections.Remove(connection);
                    }
                });
            }
        }

        private sealed class WebSocketConnection : IWebSocketConnection
        {
            private readonly TcpClient client;
            private readonly SemaphoreSlim sendLock = new SemaphoreSlim(1, 1);
            private WebSocket socket;
            private bool closed;

            public WebSocketConnection(TcpClient client)
            {
                this.client = client;
                var endPoint = (IPEndPoint)client.Client.RemoteEndPoint;
                this.ConnectionInfo = new WebSocketConnectionInfo { ClientIpAddress = endPoint.Address.ToString(), ClientPort = endPoint.Port };
            }

            public Action OnOpen { get; set; } = () => { };

            public Action OnClose { get; set; } = () => { };

            public Action<string> OnMessage { get; set; } = message => { };

            public Action<Exception> OnError { get; set; } = exception => { };

            public WebSocketConnectionInfo ConnectionInfo { get; }

            public async Task Send(string message)
            {
                var bytes = Encoding.UTF8.GetBytes(message);
                await this.sendLock.WaitAsync();
                try
                {
                    await this.socket.SendAsync(new ArraySegment<byte>(bytes), WebSocketMessageType.Text, true, CancellationToken.None);
                }
                finally
                {
                    this.sendLock.Release();
                }
            }

            public void Close()
            {
                this.closed = true;
                this.client.Close();
            }

            public async Task Run(Action<IWebSocketConnection> config)
            {
                try
                {
                    var stream = this.client.GetStream();
                    var key = ReadHandshakeKey(stream);
                    if (key == null)
                    {
                        FleckLog.Write(LogLevel.Debug, "Handshake without Sec-WebSocket-Key from " + this.ConnectionInfo.ClientIpAddress);
                        return;
                    }

                    string accept;
                    using (var sha1 = SHA1.Create())
                    {
                        accept = Convert.ToBase64String(sha1.ComputeHash(Encoding.ASCII.GetBytes(key + AcceptKeyGuid)));
                    }

                    var reply = Encoding.ASCII.GetBytes("HTTP/1.1 101 Switching Protocols\r\nUpgrade: websocket\r\nConnection: Upgrade\r\nSec-WebSocket-Accept: " + accept + "\r\n\r\n");
                    stream.Write(reply, 0, reply.Length);
                    this.socket = WebSocketProtocol.CreateFromStream(stream, true, null, TimeSpan.FromSeconds(30));

                    config(this);
                    this.OnOpen();

                    var buffer = new byte[4096];
                    var message = new MemoryStream();
                    while (true)
                    {
                        var result = await this.socket.ReceiveAsync(new ArraySegment<byte>(buffer), CancellationToken.None);
                        if (result.MessageType == WebSocketMessageType.Close)
                        {
                            await this.socket.CloseOutputAsync(WebSocketCloseStatus.NormalClosure, string.Empty, CancellationToken.None);
                            break;
                        }

                        message.Write(buffer, 0, result.Count);
                        if (result.EndOfMessage)
                        {
                            if (result.MessageType == WebSocketMessageType.Text)
                            {
                                this.OnMessage(Encoding.UTF8.GetString(message.ToArray()));
                            }

                            message.SetLength(0);
                        }
                    }

                    this.OnClose();
                }
                catch (Exception exception)
                {
                    if (this.closed)
                    {
                        this.OnClose();
                    }
                    else
                    {
                        FleckLog.Write(LogLevel.Warn, "Connection error from " + this.ConnectionInfo.ClientIpAddress, exception);
                        this.OnError(exception);
                    }
                }
                finally
                {
                    this.client.Close();
                }
            }

            /// <summary>
            /// Reads the HTTP upgrade request byte by byte up to its blank line, so that no frame
            /// bytes are taken from the stream, and returns its Sec-WebSocket-Key.
            /// </summary>
            private static string ReadHandshakeKey(Stream stream)
            {
                var request = new StringBuilder();
                while (!request.ToString().EndsWith("\r\n\r\n") && request.Length < 8192)
                {
                    var next = stream.ReadByte();
                    if (next < 0)
                    {
                        return null;
                    }

                    request.Append((char)next);
                }

                foreach (var line in request.ToString().Split(new[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries))
                {
                    var colon = line.IndexOf(':');
                    if (colon > 0 && line.Substring(0, colon).Trim().Equals("Sec-WebSocket-Key", StringComparison.OrdinalIgnoreCase))
                    {
                        return line.Substring(colon + 1).Trim();
                    }
                }

                return null;
            }
        }
    }
}
