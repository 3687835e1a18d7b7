namespace LorroFen.BrowserExtensions
{
    /// <summary>
    /// The library's fixed texts: resource names, script fragments and labels.
    /// </summary>
    internal static class Localization
    {
        /// <summary>
        /// {0} is the assembly name, {1} the file name of the embedded resource.
        /// </summary>
        internal const string EmbeddedResourceNameFormat = "{0}.{1}";

        internal const string AutoFillBaseScriptName = "AutoFillBase.js";
        internal const string AutoFillJsonScriptName = "AutoFillJson.js";
        internal const string AutoFillHelperScriptName = "AutoFillHelper.js";
        internal const string AutoFillMainScriptName = "AutoFillMain.js";

        /// <summary>
        /// Marks the end of the main script, where the execution call goes.
        /// </summary>
        internal const string AutoFillScriptPlaceholder = "/*AutoFillExecution*/";

        /// <summary>
        /// {0} is the login information as JSON.
        /// </summary>
        internal const string AutoFillExecutionFormat = "AutoFill.run({0});";

        /// <summary>
        /// {0} is the execution call, {1} the delay in milliseconds.
        /// </summary>
        internal const string AutoFillDelayFormat = "window.setTimeout(function () {{ {0} }}, {1});";

        internal static readonly char[] HashCharAsArray = { '#' };
        internal const string OldAutoFillMappingFirstMarker = "fill";
        internal const string OldAutoFillMappingSecondMarker = "click";
        internal const string OldAutoFillMappingSelectorPrefix = "#";

        /// <summary>
        /// {0} is the label (or the hint), {1} the selector.
        /// </summary>
        internal const string AutoFillElementLabel = "{0} ({1})";
        internal const string AutoFillElementHint = "no label";

        internal const string Password = "password";
    }
}
