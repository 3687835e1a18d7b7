// Does the host application's part: builds a store of sample documents with the in-memory
// stand-in, serves it to a browser extension on 127.0.0.1 and stops when Enter is pressed.
namespace LorroFen.BrowserExtensions.Example
{
    using System;
    using System.Net;
    using LorroFen.BrowserExtensions;
    using RoyalDocumentLibrary;

    public static class Program
    {
        public static void Main(string[] args)
        {
            var port = args.Length > 0 ? int.Parse(args[0]) : 54890;

            var open = new RoyalDocument { Name = "Personal", IsUnlocked = true };
            var mail = open.Add(new RoyalCredential { Name = "Mail", UserName = "alice", Password = "alice-mail", URL = "https://mail.example" });
            mail.AutoFillMapping = new[]
            {
                new AutoFillElement { Name = "User", Selector = "#user", ReplacementValue = "$UserName$" }.ToJson(),
                new AutoFillElement { Name = "Password", Selector = "#password", ReplacementValue = "$Password$" }.ToJson(),
                new AutoFillElement { Mode = AutoFillMode.Click, Name = "Sign in", Selector = "#login" }.ToJson()
            };
            open.RecycleBin.Add(new RoyalCredential { Name = "Old mail", UserName = "alice-old", Password = "old" });

            var team = new RoyalDocument { Name = "Team", Password = "team-password" };
            var wiki = team.Add(new RoyalFolder { Name = "Intranet" }).Add(new RoyalCredential { Name = "Wiki", UserName = "bob", Password = "bob-wiki", URL = "https://wiki.example" });

            var store = new RoyalStore();
            store.Documents.Add(open);
            store.Documents.Add(team);
            store.Documents.Add(new RoyalDocument { Name = "Application settings", IsApplicationDocument = true });

            var server = new BrowserPluginServer(store, new RoyalLogStoreCompound(), IPAddress.Loopback, port);
            Console.WriteLine("Document '{0}' (no password): {1}", open.Name, open.Id);
            Console.WriteLine("  credential '{0}': {1}", mail.Name, mail.Id);
            Console.WriteLine("Document '{0}' (password '{1}'): {2}", team.Name, team.Password, team.Id);
            Console.WriteLine("  credential '{0}': {1}", wiki.Name, wiki.Id);

            server.Start();
            Console.WriteLine("Serving ws://127.0.0.1:{0}; press Enter to stop.", port);
            Console.ReadLine();
            server.Stop();
        }
    }
}
