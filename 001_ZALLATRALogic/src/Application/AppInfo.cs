/*
 * Holds per-session application details: a new session GUID for each instance, the assembly
 * version read once when it is built, and an optional Revit version that can be set later.
 */
using System;
using ZALLATRA.Logic.Utils;

namespace ZALLATRA.Logic.Application
{
    public class AppInfo
    {
        public AppInfo(string applicationName, string revitVersion = null)
        {
            ApplicationName = applicationName;
            CurrentSessionGuid = Guid.NewGuid();
            RevitVersion = revitVersion;
            Version = AssemblyUtils.GetApplicationVersion().ToString();
        }

        public string ApplicationName { get; }

        public Guid CurrentSessionGuid { get; }

        public string RevitVersion { get; set; }

        public string Version { get; }
    }
}
