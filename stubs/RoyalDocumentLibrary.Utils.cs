// Stand-in for RoyalDocumentLibrary.Utils, the host application's token resolving and auto-fill
// mapping helpers, which are not published. Only the members that the project calls.
namespace RoyalDocumentLibrary.Utils
{
    using System;
    using System.Xml.Linq;
    using Newtonsoft.Json;
    using Newtonsoft.Json.Linq;

    [Flags]
    public enum TokenResolverInstruction
    {
        None = 0,
        ApplyHidePropertiesLockdown = 1
    }

    public class TokenResolverOptions
    {
        public bool ShouldReplaceValuesWithBullets { get; set; }
    }

    public class TokenResolverEventArgs : EventArgs
    {
        public RoyalDocument Document { get; set; }

        public TokenResolverOptions Options { get; } = new TokenResolverOptions();
    }

    public class CredentialInfo
    {
        public CredentialInfo(RoyalCredential credential)
        {
            this.UserName = credential.UserName;
            this.Password = credential.Password;
        }

        public string UserName { get; }

        public string Password { get; }
    }

    /// <summary>
    /// One auto-fill mapping: an element with its mode, name, selector and replacement value, as
    /// the mapping strings hold it in JSON.
    /// </summary>
    public class CredentialMapping
    {
        private const string Bullets = "••••••••";

        private static readonly string[] Fields = { "Mode", "Name", "Selector", "ReplacementValue" };

        private readonly JObject element;

        private CredentialMapping(JObject element)
        {
            this.element = element;
        }

        public static CredentialMapping FromMappingString(string mapping)
        {
            return new CredentialMapping(JObject.Parse(mapping));
        }

        public XElement GetXElement()
        {
            var result = new XElement("Mapping");
            foreach (var field in Fields)
            {
                result.SetAttributeValue(field, (string)this.element[field] ?? string.Empty);
            }

            return result;
        }

        /// <summary>
        /// Gives the fill call for the element, with $UserName$ and $Password$ in its replacement
        /// value taken from the credential information (left as they are without it).
        /// </summary>
        public string GenerateJavascript(XElement mapping, RoyalBase target, CredentialInfo info, RoyalCredential credential, CredentialInfo effectiveInfo, object context, Action<object, TokenResolverEventArgs> calculated, bool escape)
        {
            var args = new TokenResolverEventArgs { Document = (credential ?? target)?.Document };
            if (args.Document != null)
            {
                calculated?.Invoke(this, args);
            }

            var fill = new JObject();
            foreach (var field in Fields)
            {
                fill[field] = (string)mapping.Attribute(field);
            }

            var value = (string)fill["ReplacementValue"];
            if (effectiveInfo != null)
            {
                value = value.Replace("$UserName$", effectiveInfo.UserName)
                    .Replace("$Password$", args.Options.ShouldReplaceValuesWithBullets ? Bullets : effectiveInfo.Password);
            }

            fill["ReplacementValue"] = value;
            fill["Result"] = 0;
            return "AutoFill.fill(" + fill.ToString(Formatting.None) + ");";
        }
    }
}
