using System;
using System.IO;

namespace ZALLATRA.Logic.Application
{
    /// <summary>
    /// Where the add-in keeps its files: settings and logs in the user's data folder, family files
    /// beside the add-in, under Families/{project culture}.
    /// </summary>
    public class AppPaths
    {
        private readonly string _addInFolder;

        public AppPaths(string dataFolder, string addInFolder)
        {
            _addInFolder = addInFolder;
            AppSettings = Path.Combine(dataFolder, "AppSettings.json");
            Logs = Path.Combine(dataFolder, "Logs");
        }

        public string AppSettings { get; }

        public string Logs { get; }

        /// <summary>
        /// Data in %APPDATA%/ZALLATRA, families beside the ZALLATRA.Logic assembly. Creates the data
        /// and log folders when they are missing.
        /// </summary>
        public static AppPaths Create()
        {
            var appPaths = new AppPaths(
                Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "ZALLATRA"),
                Path.GetDirectoryName(typeof(AppPaths).Assembly.Location));
            Directory.CreateDirectory(appPaths.Logs);
            return appPaths;
        }

        /// <summary>
        /// The shipped families, saved in Revit 2019 format.
        /// </summary>
        public string GetFamiliesPath2019(AppSettings settings) =>
            Path.Combine(_addInFolder, "Families", settings.ProjectCulture, "2019");

        public string GetFamilyPath2019(AppSettings settings, string name) =>
            Path.Combine(GetFamiliesPath2019(settings), name + ".rfa");

        /// <summary>
        /// The copy that a newer Revit saves after upgrading the 2019 file.
        /// </summary>
        public string GetFamilyPath(AppSettings settings, string name) =>
            Path.Combine(_addInFolder, "Families", settings.ProjectCulture, name + ".rfa");
    }
}
