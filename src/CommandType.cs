namespace LorroFen.BrowserExtensions
{
    /// <summary>
    /// The commands a browser plugin request can carry, by name.
    /// </summary>
    public enum CommandType
    {
        GetCredentials,
        SaveCredential,
        GenerateCode
    }
}
