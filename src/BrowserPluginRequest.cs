namespace LorroFen.BrowserExtensions
{
    using Newtonsoft.Json;
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// A request to the browser plugin
    /// </summary>
    [JsonObject]
    public class BrowserPluginRequest
    {
        #region Variables

        /// <summary>
        /// Variable containing the requested command for the browser plugin as text
        /// </summary>
        private string command;

        /// <summary>
        /// Variable containing the arguments for the specified command.
        /// </summary>
        private Dictionary<string, object> arguments;

        /// <summary>
        /// Variable containing the browser plugin's version number.
        /// </summary>
        private Version pluginVersion;

        /// <summary>
        /// Variable containing an optional request id number.
        /// </summary>
        private Guid requestId;
        #endregion

        #region Constructors

        public BrowserPluginRequest()
        {
            // Defaults keep a fresh request from holding a null command or version; Arguments
            // alone starts null, so callers must check it before reading keys.
            this.command = string.Empty;
            this.pluginVersion = new Version();
            this.requestId = Guid.Empty;
        } 
        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the command the browser plugin should execute
        /// </summary>
        [JsonProperty]
        public string Command
        {
            get
            {
                return this.command;
            }
            set
            {
                this.command = value;
            }
        }

        /// <summary>
        /// Gets or sets the dictionary containing the specific command's arguments
        /// </summary>
        [JsonProperty]
        public Dictionary<string, object> Arguments
        {
            get
            {
                return this.arguments;
            }
            set
            {
                this.arguments = value;
            }
        }

        /// <summary>
        /// Kept out of JSON because Version does not round-trip as a plain string; the string form
        /// Internal_PluginVersion carries it under the name "PluginVersion".
        /// </summary>
        [JsonIgnore]
        public Version PluginVersion
        {
            get
            {
                return this.pluginVersion;
            }
            set
            {
                this.pluginVersion = value;
            }
        }

        /// <summary>
        /// Gets or sets the version of the browser plugin
        /// </summary>
        [JsonProperty("PluginVersion")]
        public string Internal_PluginVersion
        {
            get
            {
                return this.PluginVersion.ToString();
            }
            set
            {
                // A missing or unparsable version, such as "abc" or null, becomes 0.0 rather than
                // throwing, so a bad version never fails the whole request.
                Version v;
                bool result = Version.TryParse(value, out v);

                this.PluginVersion = result ? v : new Version();
            }
        }

        /// <summary>
        /// Gets or sets the request id for this request
        /// </summary>
        [JsonProperty]
        public Guid RequestId
        {
            get
            {
                return this.requestId;
            }
            set
            {
                this.requestId = value;
            }
        }

        /// <summary>
        /// Gets a value indicating whether [is valid request].
        /// </summary>
        public bool IsValidRequest
        {
            get
            {
                // Only the command is checked; a request with null arguments or an empty RequestId
                // still counts as valid.
                return !string.IsNullOrEmpty(this.Command);
            }
        } 
        #endregion

        #region Methods

        /// <summary>
        /// Returns null for an empty or whitespace-only string and throws on malformed JSON, so
        /// callers must handle both.
        /// </summary>
        public static BrowserPluginRequest FromJson(string json)
        {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<BrowserPluginRequest>(json);
        }

        /// <summary>
        /// Indented output is for readability only; the reader does not depend on the formatting.
        /// </summary>
        public string ToJson()
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this, Newtonsoft.Json.Formatting.Indented);
        } 
        #endregion
    }
}
