/*
 * Shows the about dialog, reading the running assembly's product version and binding the window to
 * itself as data context. It exposes commands that open a web page or a PDF found beside the
 * assembly. The catalog and help commands share GetPdfFile and do nothing when it finds no file.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using ZALLATRA.Logic.Utils;
using ZALLATRA.UI.MVVM;
using ZALLATRA.UI.Utils;

namespace ZALLATRA.UI.Windows
{
    /// <summary>
    /// AboutWindow.xaml
    /// </summary>
    public partial class AboutWindow
    {
        private readonly string _executingAssemblyPath = AssemblyUtils.GetExecutingAssemblyPath();

        public AboutWindow()
        {
            // Loaded before InitializeComponent, so the resources in these dictionaries exist when
            // the XAML is parsed.
            ResourceDictionaryUtils.LoadAllSdkDictionaries(new UIContext());
            InitializeComponent();

            Version = new Version(FileVersionInfo.GetVersionInfo(_executingAssemblyPath).ProductVersion).ToString(3);
            DataContext = this;
        }

        public string Version { get; set; }
        public Command ValteZoCommand => new Command(() => Process.Start(@"https://vendor.example/"));

        public Command CatalogCommand => new Command(() =>
        {
            string file = GetPdfFile("Каталог");
            if (!string.IsNullOrWhiteSpace(file) && File.Exists(file))
            {
                Process.Start(file);
            }
        });

        public Command HelpCommand => new Command(() =>
        {
            string file = GetPdfFile("Руководство");
            if (!string.IsNullOrWhiteSpace(file) && File.Exists(file))
            {
                Process.Start(file);
            }
        });

        private string GetPdfFile(string key)
        {
            string directory = Path.GetDirectoryName(_executingAssemblyPath);
            if (string.IsNullOrWhiteSpace(directory) || !Directory.Exists(directory))
            {
                return null;
            }

            // A case-sensitive substring test on the name; the first match from GetFiles wins, and
            // null is returned when none matches.
            return new DirectoryInfo(directory)
                .GetFiles("*.pdf")
                .FirstOrDefault(x => x.Name.Contains(key))
                ?.FullName;
        }

        private void ValteZo_OnPreviewMouseUp(object sender, MouseButtonEventArgs e)
        {
            if (e.ChangedButton == MouseButton.Left)
            {
                Process.Start(@"https://vendor.example/");
            }
        }
    }
}
