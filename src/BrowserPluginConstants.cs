namespace LorroFen.BrowserExtensions
{
    /// <summary>
    /// The argument names of the browser plugin requests.
    /// </summary>
    public static class BrowserPluginConstants
    {
        public const string CredentialIdKey = "CredentialId";
        public const string FolderIdKey = "FolderId";
        public const string PasswordKey = "Password";
    }
}
