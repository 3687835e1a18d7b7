namespace LorroFen.BrowserExtensions.Tests
{
    using System;
    using System.Collections.Generic;
    using Newtonsoft.Json;
    using Newtonsoft.Json.Linq;
    using RoyalDocumentLibrary;

    /// <summary>
    /// A store as the host application hands it over: an open document, a document with a
    /// password, and the requests the browser extension sends.
    /// </summary>
    internal sealed class Sample
    {
        public const string DocumentPassword = "s3cret";

        public Sample()
        {
            this.Open = new RoyalDocument { Name = "Open", IsUnlocked = true };
            this.Zeta = this.Open.Add(new RoyalCredential { Name = "Zeta", UserName = "zed", Password = "zpw", URL = "https://zeta.example" });
            var folder = this.Open.Add(new RoyalFolder { Name = "Mail" });
            this.Alpha = folder.Add(new RoyalCredential { Name = "Alpha", UserName = "al", Password = "apw", URL = "https://alpha.example" });
            this.Locked = new RoyalDocument { Name = "Locked", Password = DocumentPassword };
            this.Hidden = this.Locked.Add(new RoyalCredential { Name = "Hidden", UserName = "hid", Password = "hpw" });
            this.Store.Documents.Add(this.Locked);
            this.Store.Documents.Add(this.Open);
        }

        public RoyalStore Store { get; } = new RoyalStore();

        public RoyalDocument Open { get; }

        public RoyalDocument Locked { get; }

        public RoyalCredential Alpha { get; }

        public RoyalCredential Zeta { get; }

        public RoyalCredential Hidden { get; }

        public static string Request(CommandType command, object arguments = null, Guid? requestId = null)
        {
            return JsonConvert.SerializeObject(new { Command = command.ToString(), Arguments = arguments, PluginVersion = "1.0", RequestId = requestId ?? Guid.NewGuid() });
        }

        public static JObject Execute(BrowserPluginCommandProcessor processor, string request)
        {
            string reply = null;
            processor.ExecuteCommand(request, result => reply = result);
            return JObject.Parse(reply);
        }

        public static List<JToken> Documents(JObject reply)
        {
            return new List<JToken>(reply["ResponseData"]);
        }
    }
}
