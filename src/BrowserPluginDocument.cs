namespace LorroFen.BrowserExtensions
{
    using Newtonsoft.Json;
    using RoyalDocumentLibrary;
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Describes one password document for the add-on: its identity, whether it is open, and the
    /// credentials it exposes.
    /// </summary>
    [JsonObject]
    public class BrowserPluginDocument
    {
        #region Variables

        /// <summary>
        /// Variable containing the document's ID
        /// </summary>
        private Guid id;

        /// <summary>
        /// Variable containing the name of the document
        /// </summary>
        private string name;

        /// <summary>
        /// Variable indicating whether the document is unlocked.
        /// </summary>
        private bool unlocked;

        /// <summary>
        /// Stays null unless a caller assigns it; neither constructor fills it.
        /// </summary>
        private List<BrowserPluginCredential> credentials;

        #endregion

        #region Constructors

        /// <summary>
        /// Parameterless constructor needed by the JSON reader.
        /// </summary>
        public BrowserPluginDocument()
        {
        }

        /// <summary>
        /// Reads only the ID, name and unlock state; credentials must be attached separately.
        /// </summary>
        public BrowserPluginDocument(RoyalDocument document)
        {
            this.ID = document.GetPropertyValue<Guid>("ID");
            this.Name = document.GetPropertyValue<string>("Name");
            this.Unlocked = document.GetPropertyValue<bool>("IsUnlocked");
        }

        #endregion

        #region Properties

        /// <summary> 
        /// Gets or sets the relative ID of the document.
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
        /// Gets or sets the name of the document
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
        /// Tells the add-on whether the document is unlocked.
        /// </summary>
        [JsonProperty]
        public bool Unlocked
        {
            get
            {
                return this.unlocked;
            }
            set
            {
                this.unlocked = value;
            }
        }

        /// <summary>
        /// Serialized as null when no list was assigned, so the add-on must handle a missing list
        /// as well as an empty one.
        /// </summary>
        [JsonProperty]
        public List<BrowserPluginCredential> Credentials
        {
            get
            {
                return this.credentials;
            }
            set
            {
                this.credentials = value;
            }
        }

        #endregion
    }
}
