/*
 * Builds the autofill data a browser extension gets for a login page. Each mapping string is
 * parsed into a CredentialMapping and turned into a JavaScript string, and the results are kept in
 * AutoFillMapping. One constructor takes the mappings straight from a credential. Another asks a
 * web connection for mappings plus the credential and CredentialInfo they resolve against, and a
 * third receives all of these from the caller; the last two share Initialize. On every path a
 * token-resolver callback can switch values to bullets when hiding is enforced.
 */
namespace LorroFen.BrowserExtensions
{
    using Newtonsoft.Json;
    using RoyalDocumentLibrary;
    using RoyalDocumentLibrary.Utils;
    using System;
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// Type containing login information for a browser login page
    /// </summary>
    [JsonObject]
    public class BrowserPluginLoginInformation
    {
        #region Variables

        /// <summary>
        /// Holds one script per mapping that converted without an exception, in the order of the
        /// input mappings.
        /// </summary>
        private string[] autoFillMapping;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="BrowserPluginLoginInformation"/> class.
        /// This constructor is only used for JSON serialization.
        /// </summary>
        public BrowserPluginLoginInformation()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="BrowserPluginLoginInformation"/> class as Javascript.
        /// </summary>
        /// <param name="credential">The credential.</param>
        /// <param name="isLockdownHidePasswordsEnforced">if set to <c>true</c> [is lockdown hide passwords enforced].</param>
        public BrowserPluginLoginInformation(RoyalCredential credential, bool isLockdownHidePasswordsEnforced)
        {
            List<string> javascript = new List<string>();
            // Runs during token resolution: values are bulleted only when the document asks for
            // the hide-properties lockdown and the caller passed true; otherwise the options are
            // left as they are.
            Action<object, TokenResolverEventArgs> calculated = (sender, e) =>
                {
                    TokenResolverInstruction instructions = e.Document.GetResolverInstruction();

                    if (instructions.HasFlag(TokenResolverInstruction.ApplyHidePropertiesLockdown)
                        && isLockdownHidePasswordsEnforced)
                    {
                        e.Options.ShouldReplaceValuesWithBullets = true;
                    }
                };

            foreach (var mapping in credential.AutoFillMapping)
            {
                // Any exception from parsing or generation drops just that mapping, so
                // AutoFillMapping can be shorter than the input, even empty, with no error
                // reported.
                try
                {
                    CredentialMapping map = CredentialMapping.FromMappingString(mapping);
                    // A fresh CredentialInfo is built from the same credential for each mapping,
                    // and the credential fills both the connection and credential slots of the
                    // call.
                    CredentialInfo info = new CredentialInfo(credential);

                    javascript.Add(map.GenerateJavascript(map.GetXElement(), credential, info, credential, info, null, calculated, true));
                }
                catch (Exception)
                {
                }
            }

            this.AutoFillMapping = javascript.ToArray();
        }

        public BrowserPluginLoginInformation(RoyalWebConnection connection, bool isLockdownHidePasswordsEnforced)
        {
            CredentialInfo info;
            RoyalCredential credential;
            // GetMappings returns the mapping strings and, through out parameters, the
            // CredentialInfo and credential that Initialize resolves them against.
            string[] mappings = connection.GetMappings(out info, out credential);

            this.Initialize(connection, info, credential, mappings, isLockdownHidePasswordsEnforced);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="BrowserPluginLoginInformation"/> class.
        /// </summary>
        /// <param name="connection">The connection.</param>
        /// <param name="credInfo">The cred information.</param>
        /// <param name="cred">The credentail.</param>
        /// <param name="mappings">The mappings.</param>
        public BrowserPluginLoginInformation(RoyalConnection connection, CredentialInfo credInfo, RoyalCredential cred, string[] mappings, bool isLockdownHidePasswordsEnforced)
        {
            this.Initialize(connection, credInfo, cred, mappings, isLockdownHidePasswordsEnforced);
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the automatic fill mapping.
        /// </summary>
        [JsonProperty]
        public string[] AutoFillMapping
        {
            get
            {
                return this.autoFillMapping;
            }
            set
            {
                this.autoFillMapping = value;
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Shared by the connection constructors; unlike the credential constructor, it passes the
        /// connection itself as the source and reuses one CredentialInfo for every mapping.
        /// </summary>
        private void Initialize(RoyalConnection connection, CredentialInfo credInfo, RoyalCredential cred, string[] mappings, bool isLockdownHidePasswordsEnforced)
        {
            try
            {
                List<string> javascript = new List<string>();
                Action<object, TokenResolverEventArgs> calculated = (sender, e) =>
                    {
                        TokenResolverInstruction instructions = e.Document.GetResolverInstruction();

                        if (instructions.HasFlag(TokenResolverInstruction.ApplyHidePropertiesLockdown)
                            && isLockdownHidePasswordsEnforced)
                        {
                            e.Options.ShouldReplaceValuesWithBullets = true;
                        }
                    };

                // A null mappings array makes this loop throw, and the outer catch rethrows it, so
                // construction fails instead of yielding an empty list.
                foreach (var mapping in mappings)
                {
                    try
                    {
                        CredentialMapping map = CredentialMapping.FromMappingString(mapping);
                        javascript.Add(map.GenerateJavascript(map.GetXElement(), connection, credInfo, cred, credInfo, null, calculated, true));
                    }
                    catch (Exception)
                    {
                    }
                }

                this.AutoFillMapping = javascript.ToArray();
            }
            catch (Exception)
            {
                throw;
            }
        }
        #endregion
    }
}
