using System;
using System.IO;
using System.Reflection;

namespace ZALLATRA.Logic.Utils
{
    public static class AssemblyUtils
    {
        public static Version GetApplicationVersion() => Assembly.GetExecutingAssembly().GetName().Version;

        public static string GetExecutingAssemblyPath() => Assembly.GetExecutingAssembly().Location;

        /// <summary>
        /// Loads the assemblies beside the add-in whose file names match the pattern, so that the
        /// host finds them already loaded when the add-in's code needs them.
        /// </summary>
        public static void LoadProjectAssemblies(string searchPattern) =>
            Directory.GetFiles(Path.GetDirectoryName(GetExecutingAssemblyPath()), searchPattern)
                .ForEach(x => Assembly.LoadFrom(x));
    }
}
