using Fleck;
using System;
using System.ComponentModel;
using System.Net;
using RoyalDocumentLibrary;

namespace LorroFen.BrowserExtensions
{
    /// <summary>
    /// A server for browser extensions that must create connections to the desktop application.
    /// </summary>
    public class BrowserPluginServer
    {
        /// <summary>
        /// the source for the log messages
        /// </summary>
        private const string LogSource = "BrowserPluginServer";

        /// <summary>
        /// the websocket server
        /// </summary>
        private readonly WebSocketServer server;

        /// <summary>
        /// The store that we opened
        /// </summary>
        private readonly RoyalStore store;
        /// <summary>
        /// The log store
        /// </summary>
        private readonly RoyalLogStoreCompound log;

        /// <summary>
        /// The command processor
        /// </summary>
        private readonly BrowserPluginCommandProcessor commandProcessor;
        /// <summary>
        /// the number of concurrent requests that are being handled
        /// </summary>
        private int activeRequests;

        /// <summary>
        /// guards <see cref="activeRequests"/>, which connection threads and worker threads change at once
        /// </summary>
        private readonly object activeRequestsLock = new object();

        /// <summary>
        /// Value for <see cref="MaxConcurrentRequests"/>.
        /// </summary>
        private int maxConcurrentRequests;

        /// <summary>
        /// Constructs a browser plugin server.
        /// </summary>
        /// <param name="store">The store to handle requests against.</param>
        /// <param name="log">The log to write to.</param>
        public BrowserPluginServer(RoyalStore store, RoyalLogStoreCompound log, IPAddress ip = null, int port = 54890, int maxConcurrentRequests = 1, int passwordCacheExpiresAfterSeconds = 300)
        {
            // A null store or log leaves every field unset, including the server, so Start does
            // nothing, while Stop and the encryption and cache properties will fail on the null
            // log or processor.
            if ((store == null) || (log == null))
                return;

            //First, let's configure the logging of Fleck.
            FleckLog.Level = Fleck.LogLevel.Debug;
            // Fleck is set to its most detailed level, but this empty action discards every
            // message, so nothing from Fleck reaches the log.
            FleckLog.LogAction = (level, message, exception) =>
            {
            };

            // No range check is made here. A value of zero or less makes OnMessage drop every
            // message, because activeRequests starts at zero.
            this.MaxConcurrentRequests = maxConcurrentRequests;

            //Save a reference to the store we opened.
            this.store = store;
            //Assign the log.
            this.log = log;

            //Create our command processor.
            BrowserPluginCommandProcessor processor = new BrowserPluginCommandProcessor(this.store);
            // The cache lifetime is set on the processor before it is stored, so the property
            // getters read the same value. Zero means no caching.
            processor.PasswordCacheExpiresAfterSeconds = passwordCacheExpiresAfterSeconds;
            this.commandProcessor = processor;

            // We should only accept connections to either a specific ip, or localhost
            // So we create a string that says "ip:port" for use by Fleck.
            if (ip == null)
                ip = IPAddress.Loopback;
            string fullServerIp = "ws://" + ip + ":" + port;

            // This is written before the server object exists, so it records the intended address
            // and does not confirm that binding succeeded.
            this.log.AddLogEntry("Listening on " + fullServerIp, RoyalLogEntry.Severities.DEBUG, BrowserPluginServer.LogSource, "", null);
            // Now we create our websocket server.
            this.server = new WebSocketServer(fullServerIp);
        }

        /// <summary>
        /// The maximum number of concurrent requests that this server will deal with at once.
        /// </summary>
        public int MaxConcurrentRequests
        {
            get
            {
                return this.maxConcurrentRequests;
            }
            set
            {
                this.maxConcurrentRequests = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether to encrypt the entire JSON communication as it passes through the browser.
        /// </summary>
        public bool EnableEncryption
        {
            get
            {
                return this.commandProcessor.EnableEncryption;
            }
            set
            {
                this.commandProcessor.EnableEncryption = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating how long passwords should be cached by the web browser plugin.
        /// Set this value to 0 to indicate that no passwords should be cached at all.
        /// </summary>
        public int PasswordCacheExpiresAfterSeconds
        {
            get
            {
                return this.commandProcessor.PasswordCacheExpiresAfterSeconds;
            }
            set
            {
                this.commandProcessor.PasswordCacheExpiresAfterSeconds = value;
            }
        }

        /// <summary>
        /// Starts the server.
        /// </summary>
        public void Start()
        {
            // The server is only null when the constructor returned early on a null store or log.
            if (this.server == null)
                return;
            this.log.AddLogEntry("Start", RoyalLogEntry.Severities.VERBOSE, BrowserPluginServer.LogSource, "", null);
            // Start the server, and wire up the connections.
            this.server.Start(this.OnConnection);
        }

        /// <summary>
        /// Stops the server from operating.
        /// </summary>
        public void Stop()
        {
            // This logs through this.log before the null check on the server, so it needs a
            // non-null log even when the server was never created.
            this.log.AddLogEntry("Stop", RoyalLogEntry.Severities.DEBUG, BrowserPluginServer.LogSource, "", null);
            if (this.server != null)
            {
                // Close the listening socket.
                if (this.server.ListenerSocket != null)
                    this.server.ListenerSocket?.Close();

                // Stop the server.
                this.server.Dispose();
            }
        }

        /// <summary>
        /// This method is called when a new connection is open.
        /// </summary>
        private void OnConnection(IWebSocketConnection socket)
        {
            // We wire up the connection to get called when a message is received,
            // and when the connection is opened, closed or has an error.
            socket.OnError = this.OnError;
            // The handlers are assigned inside the connection callback, which is before Fleck
            // raises OnOpen for this socket.
            socket.OnOpen = () =>
            {
                this.log.AddLogEntry(string.Format("Plugin websocket connected from host '{0}:{1}'.", socket.ConnectionInfo.ClientIpAddress, socket.ConnectionInfo.ClientPort), RoyalLogEntry.Severities.INFORMATION, BrowserPluginServer.LogSource, "", null);
            };
            socket.OnClose = () =>
            {
                this.log.AddLogEntry(string.Format("Plugin websocket disconnected from host '{0}:{1}'.", socket.ConnectionInfo.ClientIpAddress, socket.ConnectionInfo.ClientPort), RoyalLogEntry.Severities.INFORMATION, BrowserPluginServer.LogSource, "", null);
            };
            // activeRequests is checked and incremented here under a lock, which OnRequestCompleted
            // also takes to decrement it on completion. Messages over the limit are dropped with no
            // reply to the client.
            socket.OnMessage = (newMessage) =>
            {
                lock (this.activeRequestsLock)
                {
                    // Ignore empty messages, and messages that arrive while we are already at the maximum number of concurrent requests.
                    if (string.IsNullOrEmpty(newMessage) || this.activeRequests >= this.MaxConcurrentRequests)
                        return;
                    // Each increment must be matched by exactly one decrement in OnRequestCompleted.
                    // If a message passes this point but its worker never completes, that slot stays
                    // taken permanently.
                    this.activeRequests++;
                }

                // The command is never filled in, so the log line always shows empty quotes for
                // it.
                string command = string.Empty;
                this.log.AddLogEntry(string.Format("Server is about to execute command '{2}' on worker thread from client '{0}:{1}'.", socket.ConnectionInfo.ClientIpAddress, socket.ConnectionInfo.ClientPort, command), RoyalLogEntry.Severities.VERBOSE, BrowserPluginServer.LogSource, "", null);

                // Handle the request in a background thread so that lots of requests can run in parallel.
                BackgroundWorker worker = new BackgroundWorker();
                worker.DoWork += (sender, workArgs) =>
                {
                    // The response is taken from the callback. If ExecuteCommand never calls it,
                    // Result stays null and the reply is skipped as empty.
                    this.commandProcessor.ExecuteCommand(newMessage, result => workArgs.Result = result);
                };
                // Completion fires on a worker-pool thread here, because the server has no
                // synchronization context. If DoWork threw, its error is in Error and Result is not read.
                worker.RunWorkerCompleted += (sender, completedArgs) => this.OnRequestCompleted(socket, completedArgs);
                worker.RunWorkerAsync();
            };
        }

        /// <summary>
        /// This method is called when an error occurs on a connection.
        /// </summary>
        private void OnError(Exception exception)
        {
            // Only connection-level errors reach here. Exceptions thrown inside a request worker
            // come back through OnRequestCompleted.
            this.log.AddLogEntry("Error in browser plugin dispatcher.", RoyalLogEntry.Severities.ERROR, BrowserPluginServer.LogSource, string.Empty, exception);
        }

        /// <summary>
        /// This method is called when a request from the plugin client has been handled.
        /// </summary>
        private void OnRequestCompleted(IWebSocketConnection socket, RunWorkerCompletedEventArgs completedArgs)
        {
            // Free this request's slot first, once, before the reply goes out, so that a client's
            // next request sent in answer to the reply is not dropped.
            lock (this.activeRequestsLock)
                this.activeRequests--;

            // Get the response JSON. A worker that threw has none, and reading Result would rethrow its error.
            if (completedArgs.Error != null)
                this.log.AddLogEntry("Error in browser plugin dispatcher.", RoyalLogEntry.Severities.ERROR, BrowserPluginServer.LogSource, string.Empty, completedArgs.Error);
            string result = completedArgs.Error == null ? completedArgs.Result as string : null;

            // Null result should return something.
            if (result == null)
                result = string.Empty;

            string command = string.Empty;
            this.log.AddLogEntry(string.Format("Server has finished executing command '{2}' for client '{0}:{1}'.", socket.ConnectionInfo.ClientIpAddress, socket.ConnectionInfo.ClientPort, command), RoyalLogEntry.Severities.VERBOSE, BrowserPluginServer.LogSource, "", null);

            // Now, send the result through and return.
            try
            {
                // Send the result back, if the response exists.
                if (!string.IsNullOrEmpty(result) && socket != null)
                    socket.Send(result);
            }
            catch (Exception exception)
            {
                this.log.AddLogEntry(string.Format("Message server error while replying to client '{0}:{1}'.", socket.ConnectionInfo.ClientIpAddress, socket.ConnectionInfo.ClientPort), RoyalLogEntry.Severities.ERROR, BrowserPluginServer.LogSource, string.Empty, exception);
            }
        }
    }
}
