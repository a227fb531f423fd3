using System;
using System.Linq;
using System.Windows;

namespace ZALLATRA.UI.Utils
{
    public static class ResourceDictionaryUtils
    {
        private static readonly Uri ThemeUri = new Uri("/ZALLATRA.UI;component/src/ResourceDictionaries/Theme.xaml", UriKind.Relative);

        /// <summary>
        /// Merges the theme dictionary (the styles, brushes and converters the views name) into the
        /// application's resources once, creating the Application when the host has none.
        /// </summary>
        public static void LoadAllSdkDictionaries(UIContext context)
        {
            var application = Application.Current ?? new Application { ShutdownMode = ShutdownMode.OnExplicitShutdown };
            var dictionaries = application.Resources.MergedDictionaries;

            if (dictionaries.All(x => x.Source != ThemeUri))
            {
                dictionaries.Add(new ResourceDictionary { Source = ThemeUri });
            }
        }
    }
}
