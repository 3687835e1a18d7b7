/*
 * Builds JavaScript that auto-fills web pages for a connection. Library scripts are read from
 * embedded resources and concatenated, followed by a call that receives the connection's login
 * information as JSON, optionally wrapped in a delay. The public overloads fill in defaults and
 * lead into two paths: the full content script (GetAutoFillExecution) or only the call
 * (GetAutoFillExecutionScript). Before a web connection's content script is built,
 * ConvertOldAutoFillMappings rewrites its older mapping strings into AutoFillElement JSON,
 * changing the connection itself.
 */
namespace LorroFen.BrowserExtensions
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.IO;
    using System.Reflection;
    using System.Text;
    using Newtonsoft.Json;
    using RoyalDocumentLibrary;

    public static class BrowserPluginUtils
    {

        /// <summary>
        /// The manifest name is the localized format filled with the executing assembly's name and
        /// the given name; a missing resource yields a null stream, which the StreamReader
        /// constructor rejects with an exception.
        /// </summary>
        private static string GetResource(string name)
        {
            var result = string.Empty;
            var assembly = Assembly.GetExecutingAssembly();

            var resourceName = string.Format(Localization.EmbeddedResourceNameFormat, assembly.GetName().Name, name);

            using (var reader = new StreamReader(assembly.GetManifestResourceStream(resourceName)))
            {
                result = reader.ReadToEnd();
            }

            return result;
        }

        private static string GetAutoFillExecution(BrowserPluginLoginInformation loginInformation, bool includeJson, int delayInMilliseconds)
        {
            // Pieces are appended in a fixed order: the base script, the JSON script only when
            // includeJson is set, the helper, the main script with its placeholder text removed,
            // and the invocation last, after every library piece.
            var baseScript = GetResource(Localization.AutoFillBaseScriptName);
            var jsonScript = includeJson ? GetResource(Localization.AutoFillJsonScriptName) : string.Empty;
            var helperScript = GetResource(Localization.AutoFillHelperScriptName);
            var mainScript = GetResource(Localization.AutoFillMainScriptName).Replace(Localization.AutoFillScriptPlaceholder, string.Empty);
            var js = GetAutoFillExecutionScript(loginInformation, delayInMilliseconds);

            return new StringBuilder().Append(baseScript).Append(jsonScript).Append(helperScript).Append(mainScript).Append(js).ToString();
        }

        private static string GetAutoFillExecutionScript(BrowserPluginLoginInformation loginInformation, int delayInMilliseconds)
        {
            return GetAutoFillExecutionScript(JsonConvert.SerializeObject(loginInformation, Formatting.None), delayInMilliseconds);
        }

        /// <summary>
        /// A delay of zero or less leaves the call unwrapped; for example, 500 puts the formatted
        /// call and 500 into the delay format, while 0 returns the call as it is.
        /// </summary>
        private static string GetAutoFillExecutionScript(string loginInformationJson, int delayInMilliseconds)
        {
            var result = string.Format(Localization.AutoFillExecutionFormat, loginInformationJson);

            if (delayInMilliseconds > 0)
            {
                result = string.Format(Localization.AutoFillDelayFormat, result, delayInMilliseconds);
            }

            return result;
        }

        /// <summary>
        /// Defaults are: the JSON script included, password hiding not enforced, and the
        /// connection's own AutoFillDelay as the delay.
        /// </summary>
        public static string GetAutoFillContentScriptForWebConnection(RoyalWebConnection webConnection)
        {
            return GetAutoFillContentScriptForWebConnection(webConnection, true, false);
        }

        public static string GetAutoFillContentScriptForWebConnection(RoyalWebConnection webConnection, bool includeJson)
        {
            return GetAutoFillContentScriptForWebConnection(webConnection, includeJson, false);
        }

        public static string GetAutoFillContentScriptForWebConnection(RoyalWebConnection webConnection, bool includeJson, bool isLockdownHidePasswordsEnforced)
        {
            return GetAutoFillContentScriptForWebConnection(webConnection, includeJson, isLockdownHidePasswordsEnforced, webConnection.AutoFillDelay);
        }

        /// <summary>
        /// Conversion runs first so the login information built next sees the elements converted
        /// from old mappings; it changes the connection that was passed in.
        /// </summary>
        public static string GetAutoFillContentScriptForWebConnection(RoyalWebConnection webConnection, bool includeJson, bool isLockdownHidePasswordsEnforced, int delayInMilliseconds)
        {
            ConvertOldAutoFillMappings(webConnection);

            return GetAutoFillExecution(new BrowserPluginLoginInformation(webConnection, isLockdownHidePasswordsEnforced), includeJson, delayInMilliseconds);
        }

        /// <summary>
        /// Returns only the invocation, without the library scripts and without converting old
        /// mappings first.
        /// </summary>
        public static string GetAutoFillExecutionScriptForWebConnection(RoyalWebConnection webConnection, bool isLockdownHidePasswordsEnforced)
        {
            return GetAutoFillExecutionScriptForWebConnection(webConnection, isLockdownHidePasswordsEnforced, webConnection.AutoFillDelay);
        }

        public static string GetAutoFillExecutionScriptForWebConnection(RoyalWebConnection webConnection, bool isLockdownHidePasswordsEnforced, int delayInMilliseconds)
        {
            return GetAutoFillExecutionScript(new BrowserPluginLoginInformation(webConnection, isLockdownHidePasswordsEnforced), delayInMilliseconds);
        }

        /// <summary>
        /// The overloads without a delay pass 0, so their invocation is never wrapped in the delay
        /// format.
        /// </summary>
        public static string GetAutoFillContentScriptForTeamViewerConnection(RoyalTeamViewerConnection teamViewerConnection, List<AutoFillElement> autoFillElements, bool includeJson, bool isLockdownHidePasswordsEnforced)
        {
            return GetAutoFillContentScriptForTeamViewerConnection(teamViewerConnection, autoFillElements, includeJson, isLockdownHidePasswordsEnforced, 0);
        }

        public static string GetAutoFillContentScriptForTeamViewerConnection(RoyalTeamViewerConnection teamViewerConnection, List<AutoFillElement> autoFillElements, bool includeJson, bool isLockdownHidePasswordsEnforced, int delayInMilliseconds)
        {
            // Null elements are dropped by this conversion before the strings reach the login
            // information.
            var autoFillElementsAsArray = AutoFillElement.AutoFillElementListToJsonStringArray(autoFillElements);
            return GetAutoFillContentScriptForTeamViewerConnection(teamViewerConnection, autoFillElementsAsArray, includeJson, isLockdownHidePasswordsEnforced, delayInMilliseconds);
        }

        public static string GetAutoFillContentScriptForTeamViewerConnection(RoyalTeamViewerConnection teamViewerConnection, string[] mappings, bool includeJson, bool isLockdownHidePasswordsEnforced)
        {
            return GetAutoFillContentScriptForTeamViewerConnection(teamViewerConnection, mappings, includeJson, isLockdownHidePasswordsEnforced, 0);
        }

        /// <summary>
        /// Credential information and credential are passed as null because this connection kind
        /// has none to supply.
        /// </summary>
        public static string GetAutoFillContentScriptForTeamViewerConnection(RoyalTeamViewerConnection teamViewerConnection, string[] mappings, bool includeJson, bool isLockdownHidePasswordsEnforced, int delayInMilliseconds)
        {
            return GetAutoFillExecution(new BrowserPluginLoginInformation(teamViewerConnection, null, null, mappings, isLockdownHidePasswordsEnforced), includeJson, delayInMilliseconds);
        }

        /// <summary>
        /// Keeps the order and drops null and empty entries; a null array makes Where throw.
        /// </summary>
        public static string[] GetAutoFillMappingsWithoutEmptyMappings(string[] mappings)
        {
            return mappings.Where(mapping => !string.IsNullOrEmpty(mapping)).ToArray();
        }

        public static void ConvertOldAutoFillMappings(RoyalWebConnection connection)
        {
            // Returns without change for a null connection, when there are no old mappings, or
            // when converted elements already exist, so repeated calls do not add duplicates.
            if (connection == null || connection.AutoFillMappings == null || connection.AutoFillMappings.Length <= 0 || (connection.AutoFillElementsAsJson != null && connection.AutoFillElementsAsJson.Length > 0))
            {
                return;
            }

            var elements = new List<AutoFillElement>();

            var mappings = connection.AutoFillMappings;
            // The first pass reads even indexes only. Each entry must split into exactly three
            // parts, and its first part, lower-cased, must equal the first marker, or it is
            // skipped. For example, the parts marker, x, y give Name x, Selector the prefix
            // followed by x, and ReplacementValue y.
            for (var i = 0; i < mappings.Length; i += 2)
            {
                var splittedMapping = mappings[i].Split(Localization.HashCharAsArray);
                if (splittedMapping.Length != 3)
                {
                    continue;
                }

                if (!string.Equals(splittedMapping[0].ToLowerInvariant(), Localization.OldAutoFillMappingFirstMarker))
                {
                    continue;
                }

                elements.Add(new AutoFillElement
                {
                    Mode = AutoFillMode.CssSelector,
                    Name = splittedMapping[1],
                    Selector = string.Concat(Localization.OldAutoFillMappingSelectorPrefix, splittedMapping[1]),
                    ReplacementValue = splittedMapping[2]
                });
            }

            // The second pass reads odd indexes against the second marker and creates elements
            // with no replacement value, so they follow all first-pass elements in the output.
            mappings = connection.AutoFillMappings;
            for (var i = 1; i < mappings.Length; i += 2)
            {
                var splittedMapping = mappings[i].Split(Localization.HashCharAsArray);
                if (splittedMapping.Length != 3)
                {
                    continue;
                }

                if (!string.Equals(splittedMapping[0].ToLowerInvariant(), Localization.OldAutoFillMappingSecondMarker))
                {
                    continue;
                }

                elements.Add(new AutoFillElement
                {
                    Mode = AutoFillMode.CssSelector,
                    Name = splittedMapping[1],
                    Selector = string.Concat(Localization.OldAutoFillMappingSelectorPrefix, splittedMapping[1])
                });
            }

            // Stored as per-element JSON strings; if no mapping qualifies, an empty array is
            // stored, which the guard above does not count as converted.
            connection.AutoFillElementsAsJson = AutoFillElement.AutoFillElementListToJsonStringArray(elements.ToList());
        }
    }
}
