// Stand-in for RoyalDocumentLibrary, the host application's document model, which is not
// published: a plain in-memory model with only the members that the project, its example and
// its tests call.
namespace RoyalDocumentLibrary
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Reflection;
    using RoyalDocumentLibrary.Utils;

    public enum ObjectScopes
    {
        All
    }

    public class RoyalBase
    {
        public Guid Id { get; set; } = Guid.NewGuid();

        public string Name { get; set; }

        public string Description { get; set; }

        public RoyalFolder Parent { get; internal set; }

        /// <summary>
        /// The document that holds this object; a document is its own.
        /// </summary>
        public RoyalDocument Document => this.Parent == null ? this as RoyalDocument : this.Parent.Document;

        /// <summary>
        /// Reads the public property of that name, ignoring case.
        /// </summary>
        public T GetPropertyValue<T>(string name)
        {
            var property = this.GetType().GetProperty(name, BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
            return (T)property.GetValue(this);
        }
    }

    public class RoyalFolder : RoyalBase
    {
        private readonly List<RoyalBase> children = new List<RoyalBase>();

        public T Add<T>(T child) where T : RoyalBase
        {
            child.Parent?.children.Remove(child);
            child.Parent = this;
            this.children.Add(child);
            return child;
        }

        /// <summary>
        /// Every object of type T inside this folder, nested ones too.
        /// </summary>
        public List<T> GetRoyalObject<T>(ObjectScopes scope) where T : RoyalBase
        {
            return this.GetRoyalObjects(true, scope).OfType<T>().ToList();
        }

        public List<RoyalBase> GetRoyalObjects(bool recursive, ObjectScopes scope)
        {
            var result = new List<RoyalBase>();
            foreach (var child in this.children)
            {
                result.Add(child);
                if (recursive && child is RoyalFolder folder)
                {
                    result.AddRange(folder.GetRoyalObjects(true, scope));
                }
            }

            return result;
        }
    }

    public class RoyalDocument : RoyalFolder
    {
        public RoyalDocument()
        {
            this.RecycleBin = this.Add(new RoyalFolder { Name = "Recycle Bin" });
        }

        public bool IsApplicationDocument { get; set; }

        public string Password { get; set; } = string.Empty;

        public string EncryptionPassword { get; set; } = string.Empty;

        public bool IsUnlocked { get; set; }

        public RoyalFolder RecycleBin { get; }

        public TokenResolverInstruction ResolverInstruction { get; set; }

        public bool IsPasswordValid(string password)
        {
            return string.Equals(this.Password, password, StringComparison.Ordinal);
        }

        public TokenResolverInstruction GetResolverInstruction()
        {
            return this.ResolverInstruction;
        }
    }

    public class RoyalCustomImage : RoyalBase
    {
        public string CustomImage { get; set; }
    }

    public class RoyalCredential : RoyalBase
    {
        public string UserName { get; set; }

        public string Password { get; set; }

        public string URL { get; set; }

        public RoyalCustomImage Image { get; set; }

        public string[] AutoFillMapping { get; set; } = new string[0];
    }

    public class RoyalConnection : RoyalBase
    {
    }

    public class RoyalTeamViewerConnection : RoyalConnection
    {
    }

    public class RoyalWebConnection : RoyalConnection
    {
        public int AutoFillDelay { get; set; }

        /// <summary>
        /// The old mapping format: "fill#field#value" and "click#field#" entries.
        /// </summary>
        public string[] AutoFillMappings { get; set; }

        public string[] AutoFillElementsAsJson { get; set; }

        /// <summary>
        /// The credential that this connection logs in with.
        /// </summary>
        public RoyalCredential Credential { get; set; }

        public string[] GetMappings(out CredentialInfo info, out RoyalCredential credential)
        {
            credential = this.Credential;
            info = credential == null ? null : new CredentialInfo(credential);
            return this.AutoFillElementsAsJson ?? new string[0];
        }
    }

    public class RoyalStore
    {
        public List<RoyalDocument> Documents { get; } = new List<RoyalDocument>();

        /// <summary>
        /// Finds a document, or any object inside one, by its id; null when there is none.
        /// </summary>
        public RoyalBase GetRoyalObjectById(Guid id, ObjectScopes scope)
        {
            return this.Documents.SelectMany(document => new RoyalBase[] { document }.Concat(document.GetRoyalObjects(true, scope)))
                .FirstOrDefault(royalObject => royalObject.Id == id);
        }
    }

    public class RoyalLogEntry
    {
        public enum Severities
        {
            DEBUG,
            VERBOSE,
            INFORMATION,
            ERROR
        }

        public string Message { get; set; }

        public Severities Severity { get; set; }

        public string Source { get; set; }

        public string Details { get; set; }

        public Exception Exception { get; set; }
    }

    public class RoyalLogStoreCompound
    {
        public List<RoyalLogEntry> Entries { get; } = new List<RoyalLogEntry>();

        /// <summary>
        /// Keeps the entry and writes it as one line to the console.
        /// </summary>
        public void AddLogEntry(string message, RoyalLogEntry.Severities severity, string source, string details, Exception exception)
        {
            lock (this.Entries)
            {
                this.Entries.Add(new RoyalLogEntry { Message = message, Severity = severity, Source = source, Details = details, Exception = exception });
                Console.WriteLine("{0} [{1}] {2}: {3}{4}", DateTime.Now.ToString("HH:mm:ss"), severity, source, message, exception == null ? string.Empty : " " + exception.Message);
            }
        }
    }
}
