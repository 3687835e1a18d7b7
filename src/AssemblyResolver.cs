using System;
using System.IO;
using System.Reflection;

namespace LorroFen.BrowserExtensions
{
    /// <summary>
    /// Resolves assemblies that are embedded in this assembly.
    /// </summary>
    internal sealed class AssemblyResolver
    {
        /// <summary>
        /// The loaded assembly.  We will return this assembly if a <see cref="ResolveEventHandler" /> still requests the assembly.
        /// </summary>
        private static readonly Assembly loadedAssembly;

        /// <summary>
        /// Static constructor for the <see cref="AssemblyResolver" />.
        /// </summary>
        static AssemblyResolver()
        {
            AppDomain.CurrentDomain.AssemblyResolve += ResolveLoadedAssembly;
            AppDomain.CurrentDomain.AssemblyResolve += ResolveEmbeddedAssembly;

            Assembly thisAssembly = Assembly.GetExecutingAssembly();
            string name = GetAssemblyName(thisAssembly);
            loadedAssembly = Assembly.Load(name);
        }

        #region methods

        /// <summary>
        /// Ensures that the assembly resolvers are registered.
        /// </summary>
        internal static void ExtractEmbeddedResource()
        {
        }

        /// <summary>
        /// Resolves an assembly from the embedded resources.
        /// </summary>
        /// <param name="sender">Sender of the event.</param>
        /// <param name="args">Arguments of the event.</param>
        /// <returns>The <see cref="Assembly" /> that should be loaded instead.</returns>
        private static Assembly ResolveEmbeddedAssembly(object sender, ResolveEventArgs args)
        {
            Assembly assembly;
            string name;
            Stream stream;
            byte[] data;

            assembly = Assembly.GetExecutingAssembly();
            name = GetAssemblyName(assembly);
            if (args.Name.StartsWith(name))
            {
                stream = assembly.GetManifestResourceStream(name);
                data = new byte[stream.Length];
                stream.Read(data, 0, data.Length);
                return Assembly.Load(data);
            }

            return null;
        }

        /// <summary>
        /// Gets the name of an assembly.
        /// </summary>
        /// <param name="assembly">Assembly to get name of.</param>
        /// <returns>Name of <paramref name="assembly" />.</returns>
        private static string GetAssemblyName(Assembly assembly)
        {
            string returnValue = assembly.FullName;
            int comma = returnValue.IndexOf(',');
            if (comma >= 0)
                returnValue = returnValue.Substring(0, comma);

            return returnValue + '&';
        }

        /// <summary>
        /// Resolves an assembly.
        /// </summary>
        /// <param name="sender">Sender of the <see cref="ResolveEventHandler" />.</param>
        /// <param name="args">Arguments of the <see cref="ResolveEventHandler" />.</param>
        /// <returns>Assembly to load instead of the name that was passed.</returns>
        private static Assembly ResolveLoadedAssembly(object sender, ResolveEventArgs args)
        {
            string name;
            string[] names;
            int i;

            if (AssemblyResolver.loadedAssembly != null)
            {
                names = AssemblyResolver.loadedAssembly.GetManifestResourceNames();
                for (i = 0; i < names.Length; i++)
                {
                    name = names[i];
                    if (name.Contains(args.Name))
                        return AssemblyResolver.loadedAssembly;
                }

                return null;
            }

            return AssemblyResolver.loadedAssembly;
        }

        #endregion
    }
}
