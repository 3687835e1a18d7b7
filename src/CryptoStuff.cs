/*
 * Extension methods that copy a string into a SecureString and copy a SecureString back into a
 * plain managed string.
 */
namespace LorroFen.BrowserExtensions
{
    using System;
    using System.Runtime.InteropServices;
    using System.Security;

    public static class CryptoStuff
    {
        public static SecureString ConvertToSecureString(this string password)
        {
            if (password == null)
            {
                // The parameter name comes from Localization; an empty string gives an empty
                // SecureString.
                throw new ArgumentNullException(Localization.Password);
            }

            var securePassword = new SecureString();
            var chars = password.ToCharArray();

            for (int i = 0; i < chars.Length; i++)
            {
                var c = chars[i];
                securePassword.AppendChar(c);
            }

            return securePassword;
        }

        public static string ConvertToUnsecureString(this SecureString secureString)
        {
            if (secureString == null)
            {
                return string.Empty;
            }

            // The secret is copied into unmanaged memory to build the managed string, and the
            // finally block zeroes and frees that buffer even if the conversion throws.
            IntPtr unmanagedString = IntPtr.Zero;
            try
            {
                unmanagedString = Marshal.SecureStringToGlobalAllocUnicode(secureString);
                return Marshal.PtrToStringUni(unmanagedString);
            }
            finally
            {
                Marshal.ZeroFreeGlobalAllocUnicode(unmanagedString);
            }
        }
    }
}
