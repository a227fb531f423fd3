/*
 * Shows a save-file dialog whose folder and file name are proposed from a suggested path, and
 * returns the chosen path, or null on cancel. The start folder is the suggested path's directory,
 * or the user's documents folder. The proposed name adds today's date to the suggested base name.
 * If that file already exists, it also adds a numeric suffix one above the highest existing one.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows;
using Microsoft.Win32;

namespace ZALLATRA.Logic.Utils
{
    public static class FileDialogUtils
    {
        public const string AllFilesFilter = @"All Files (*.*)|*.*";
        public const string ExcelFilesFilter = @"Excel Files (*.xlsx)|*.xlsx";
        public const string ExcelExtension = "xlsx";

        public static string GetSaveFilePath(string filter, string suggestedPath, string extension)
        {
            var startLocationPath = SuggestedStartLocation(suggestedPath);
            var dialog = new SaveFileDialog
            {
                Filter = filter,
                FileName = SuggestedFileName(suggestedPath, startLocationPath, extension),
                InitialDirectory = startLocationPath
            };
            // ShowDialog returns a nullable bool, and both null and false are treated as cancel,
            // giving null.
            return dialog.ShowDialog().GetValueOrDefault() ? dialog.FileName : null;
        }

        private static string SuggestedFileName(string suggestedPath, string startLocationPath, string defaultExtension)
        {
            // Without a suggested path there is no base name, so no file name is proposed.
            if (string.IsNullOrWhiteSpace(suggestedPath))
                return null;
            var dateStr = DateTime.Today.ToString("yyyy-MM-dd");
            // Example: suggested path report.xlsx with extension xlsx gives report_ plus today's
            // date as yyyy-MM-dd, then .xlsx.
            var fileName = Path.GetFileNameWithoutExtension(suggestedPath) + "_" + dateStr;
            var fileNameWithExtension = fileName + "." + defaultExtension;
            if (string.IsNullOrWhiteSpace(startLocationPath))
                return fileNameWithExtension;
            // A missing start folder is created here, even if the dialog is later cancelled.
            if (!Directory.Exists(startLocationPath))
                Directory.CreateDirectory(startLocationPath);
            if (!File.Exists(Path.Combine(startLocationPath, fileNameWithExtension)))
                return fileNameWithExtension;
            var startLocationDirectoryInfo = new DirectoryInfo(startLocationPath);
            // Keeps files named as the dated base, one separator character and an integer, such as
            // report_date_3. They are sorted naturally, so _10 follows _9 and the last entry holds
            // the highest number.
            var fileList =
                startLocationDirectoryInfo.GetFiles($"*.{defaultExtension}")
                    .Where(
                        x =>
                        {
                            var fileNameWithoutExt = Path.GetFileNameWithoutExtension(x.Name);
                            return fileNameWithoutExt.StartsWith(fileName) &&
                                   fileNameWithoutExt.Length > fileName.Length + 1 &&
                                   int.TryParse(fileNameWithoutExt.Substring(fileName.Length + 1), out _);
                        })
                    .OrderBy(x => x.Name, Comparers.NumbersString)
                    .ToArray();

            var lastFileName = fileList.LastOrDefault()?.Name;
            var lastFileNameWithoutExtension = Path.GetFileNameWithoutExtension(lastFileName);

            // Example: existing _2 and _5 give startNum 5, so _6 is proposed. If only the
            // undecorated dated file exists, startNum stays 1 and _2 is proposed.
            var startNum = fileList.Any() && int.TryParse(lastFileNameWithoutExtension?.Substring(fileName.Length + 1), out var startNumInList)
                ? startNumInList
                : 1;
            var newFileName = $"{fileName}_{++startNum}";
            return newFileName + "." + defaultExtension;
        }

        private static string SuggestedStartLocation(string suggestedPath)
        {
            if (!string.IsNullOrWhiteSpace(suggestedPath))
            {
                var suggestedStartLocation = Path.GetDirectoryName(suggestedPath);
                if (suggestedStartLocation != null && !string.IsNullOrWhiteSpace(suggestedStartLocation))
                    return suggestedStartLocation;
            }

            // Used when the path is blank or has no directory part.
            return Environment.GetFolderPath(Environment.SpecialFolder.Personal);
        }
    }
}
