/*
 * Flattens a RoyalCredential into a JSON-serializable snapshot for a browser extension. The
 * converting constructor reads the credential's own properties, then its image, owning document
 * and parent folder. It copies only plain values (Guids and strings), so the result carries no
 * library objects. The parameterless constructor leaves every field at its default, which Json.NET
 * relies on when rebuilding an instance from JSON. Neither constructor fills LoginInformation, so
 * a caller must assign it separately if it should be serialized.
 */
namespace LorroFen.BrowserExtensions
{
    using Newtonsoft.Json;
    using RoyalDocumentLibrary;
    using System;
  
    /// <summary>
    /// With JsonObject, Json.NET writes each public property below under its own name;
    /// LoginInformation is nested as an object, or written as null if never assigned.
    /// </summary>
    [JsonObject]
    public class BrowserPluginCredential
    {
        #region Variables

        private Guid id;
        private string name;
        private string userName;
        private string url;
        private string description;
        private string customImage;
        /// <summary>
        /// Stays Guid.Empty when the credential has no owning document, so an empty ID here means
        /// there was no document.
        /// </summary>
        private Guid documentId;
        private string documentName;
        private string parentName;
        /// <summary>
        /// Holds the per-page autofill scripts; it is filled only by assignment, not by the
        /// converting constructor.
        /// </summary>
        private BrowserPluginLoginInformation loginInformation;

        #endregion

        #region Constructors

        /// <summary>
        /// Needed by Json.NET to create an instance before it sets properties during
        /// deserialization.
        /// </summary>
        public BrowserPluginCredential()
        {
        }

        /// <summary>
        /// Reads each value by its property-name string; the credential argument must be non-null,
        /// as the first call dereferences it.
        /// </summary>
        public BrowserPluginCredential(RoyalCredential credential)
        {
            this.ID = credential.GetPropertyValue<Guid>("ID");
            this.Name = credential.GetPropertyValue<string>("Name");
            this.UserName = credential.GetPropertyValue<string>("UserName");
            this.URL = credential.GetPropertyValue<string>("URL");
            this.Description = credential.GetPropertyValue<string>("Description");

            // The image, document and folder lookups are each guarded, so a credential without
            // them leaves CustomImage, DocumentName and ParentName null instead of throwing.
            RoyalCustomImage image = credential.GetPropertyValue<RoyalCustomImage>("Image");

            if (image != null)
            {
                this.CustomImage = image.GetPropertyValue<string>("CustomImage");
            }

            // Only the document's ID and name are copied, which keeps the JSON free of the whole
            // document object.
            RoyalDocument document = credential.GetPropertyValue<RoyalDocument>("Document");
            if (document != null)
            {
                this.DocumentID = document.GetPropertyValue<Guid>("ID");
                this.DocumentName = document.GetPropertyValue<string>("Name");
            }

            // Only the immediate parent folder's name is taken, not a full path, so two
            // credentials in same-named folders of different branches look alike.
            RoyalFolder folder = credential.GetPropertyValue<RoyalFolder>("Parent");
            if (folder != null)
            {
                this.ParentName = folder.GetPropertyValue<string>("Name");
            }
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the id.
        /// </summary>
        [JsonProperty]
        public Guid ID
        {
            get
            {
                return this.id;
            }
            set
            {
                this.id = value;
            }
        }

        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        [JsonProperty]
        public string Name
        {
            get
            {
                return this.name;
            }
            set
            {
                this.name = value;
            }
        }

        /// <summary>
        /// Gets or sets the name of the user.
        /// </summary>
        [JsonProperty]
        public string UserName
        {
            get
            {
                return this.userName;
            }
            set
            {
                this.userName = value;
            }
        }

        /// <summary>
        /// Gets or sets the URL.
        /// </summary>
        [JsonProperty]
        public string URL
        {
            get
            {
                return this.url;
            }
            set
            {
                this.url = value;
            }
        }

        /// <summary>
        /// Gets or sets the description.
        /// </summary>
        [JsonProperty]
        public string Description
        {
            get
            {
                return this.description;
            }
            set
            {
                this.description = value;
            }
        }

        /// <summary>
        /// Gets or sets the custom image.
        /// </summary>
        [JsonProperty]
        public string CustomImage
        {
            get
            {
                return this.customImage;
            }
            set
            {
                this.customImage = value;
            }
        }

        /// <summary>
        /// Gets or sets the document ID.
        /// </summary>
        [JsonProperty]
        public Guid DocumentID
        {
            get
            {
                return this.documentId;
            }
            set
            {
                this.documentId = value;
            }
        }

        /// <summary>
        /// Gets or sets the name of the document.
        /// </summary>
        [JsonProperty]
        public string DocumentName
        {
            get
            {
                return this.documentName;
            }
            set
            {
                this.documentName = value;
            }
        }

        /// <summary>
        /// Gets or sets the name of the parent.
        /// </summary>
        [JsonProperty]
        public string ParentName
        {
            get
            {
                return this.parentName;
            }
            set
            {
                this.parentName = value;
            }
        }

        /// <summary>
        /// Gets or sets the login information.
        /// </summary>
        [JsonProperty]
        public BrowserPluginLoginInformation LoginInformation
        {
            get
            {
                return this.loginInformation;
            }
            set
            {
                this.loginInformation = value;
            }
        }
        #endregion
    }
}
