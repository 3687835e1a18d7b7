namespace LorroFen.BrowserExtensions
{
    using RoyalDocumentLibrary;
    using RoyalDocumentLibrary.Utils;

    /// <summary>
    /// Turns the host application's objects into what the browser plugin is sent.
    /// </summary>
    internal static class ToolboxHelper
    {
        /// <summary>
        /// Whether the document's resolver instruction asks for passwords to be hidden.
        /// </summary>
        internal static bool IsLockdownHidePasswordsEnforced(RoyalDocument document)
        {
            return document.GetResolverInstruction().HasFlag(TokenResolverInstruction.ApplyHidePropertiesLockdown);
        }

        internal static BrowserPluginDocument GetBrowserDocument(this RoyalDocument document)
        {
            return new BrowserPluginDocument(document);
        }

        internal static BrowserPluginCredential GetBrowserCredential(this RoyalCredential credential)
        {
            return new BrowserPluginCredential(credential);
        }

        internal static BrowserPluginCredential GetBrowserCredential(this RoyalCredential credential, bool isLockdownHidePasswordsEnforced)
        {
            var browserCredential = credential.GetBrowserCredential();
            browserCredential.LoginInformation = new BrowserPluginLoginInformation(credential, isLockdownHidePasswordsEnforced);
            return browserCredential;
        }
    }
}
