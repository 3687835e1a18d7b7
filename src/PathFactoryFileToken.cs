using System;

namespace LorroFen.BrowserExtensions
{
    /// <summary>
    /// The constructor takes a string argument but keeps nothing from it.
    /// </summary>
    internal class AssemblyInfoAttribute : Attribute {
        public AssemblyInfoAttribute(string str) { }
    }
    internal sealed class PluginStrings
    {
        public PluginStrings()
        {
        }
        /// <summary>
        /// All of these fields are set once, when the type is first accessed, from
        /// BookmarkSiteFileToken.IncreaseReference.
        /// </summary>
        internal static string reason = BookmarkSiteFileToken.IncreaseReference(3447);
        internal static string previousGenerator = BookmarkSiteFileToken.IncreaseReference(3579);
        internal static string childAddress = BookmarkSiteFileToken.IncreaseReference(3648);
        internal static string container = BookmarkSiteFileToken.IncreaseReference(3930);
        internal static string parentFilter = BookmarkSiteFileToken.IncreaseReference(3961);
        internal static string outputHandle = BookmarkSiteFileToken.IncreaseReference(4020);
        internal static string nameID = BookmarkSiteFileToken.IncreaseReference(4091);
        internal static string generator = BookmarkSiteFileToken.IncreaseReference(2712);
        internal static string urlCount = BookmarkSiteFileToken.IncreaseReference(4104);
        internal static string currentCancel = BookmarkSiteFileToken.IncreaseReference(4115);
        internal static string sessionID = BookmarkSiteFileToken.IncreaseReference(4178);
        internal static string previousSession = BookmarkSiteFileToken.IncreaseReference(4251);
        internal static string messageSet = BookmarkSiteFileToken.IncreaseReference(4260);
        internal static string syncObjectLength = BookmarkSiteFileToken.IncreaseReference(4321);
    }
}
