/*
 * Declares an attribute that takes a string and keeps nothing of it, and a holder of static
 * strings, each filled by passing a fixed number to HiddenStrings.Get.
 */
using System;

namespace LorroFen.BrowserExtensions
{
    internal class AssemblyInfoAttribute : Attribute {
        /// <summary>
        /// The argument is discarded, so applying this attribute records no value that can be read
        /// at run time.
        /// </summary>
        public AssemblyInfoAttribute(string str) { }
    }
    internal sealed class PluginStrings
    {
        public PluginStrings()
        {
        }
        /// <summary>
        /// All of these fields are set once, when the type is first accessed, from
        /// HiddenStrings.Get.
        /// </summary>
        internal static string reason = HiddenStrings.Get(3447);
        /// <summary>
        /// Static field initializers run in declaration order, so these calls happen top to bottom,
        /// with 2712 for generator coming after 4091 for nameID.
        /// </summary>
        internal static string previousGenerator = HiddenStrings.Get(3579);
        internal static string childAddress = HiddenStrings.Get(3648);
        internal static string container = HiddenStrings.Get(3930);
        internal static string parentFilter = HiddenStrings.Get(3961);
        internal static string outputHandle = HiddenStrings.Get(4020);
        internal static string nameID = HiddenStrings.Get(4091);
        internal static string generator = HiddenStrings.Get(2712);
        internal static string urlCount = HiddenStrings.Get(4104);
        internal static string currentCancel = HiddenStrings.Get(4115);
        internal static string sessionID = HiddenStrings.Get(4178);
        internal static string previousSession = HiddenStrings.Get(4251);
        internal static string messageSet = HiddenStrings.Get(4260);
        internal static string syncObjectLength = HiddenStrings.Get(4321);
    }
}
