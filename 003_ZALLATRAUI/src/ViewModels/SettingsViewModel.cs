/*
 * Holds the settings dialog's state. The language and length unit start from the stored settings
 * and are picked from fixed lists. UpdateCultures writes the unit back, saves the settings and
 * then switches the UI culture. RefreshUpdatersState is a separate call that asks the Revit side
 * to refresh its updaters; the settings window makes it after UpdateCultures.
 */
using System.Globalization;
using ZALLATRA.Logic.Model;
using ZALLATRA.Logic.Model.RevitProxy;
using ZALLATRA.UI.MVVM;

namespace ZALLATRA.UI.ViewModels
{
    public class SettingsViewModel : ViewModel
    {
        private readonly Context _context;

        public SettingsViewModel(Context context)
        {
            _context = context;
            // The CultureInfo constructor throws for a name it does not know, so the stored
            // UICulture has to be a valid culture name.
            SelectedLanguage = new CultureInfo(_context.Settings.UICulture);
            SelectedMeasure = _context.Settings.LengthDisplayUnit;
        }

        public CultureInfo[] AvailableLanguages { get; } = { new CultureInfo("ru-RU"), new CultureInfo("en-US") };

        public CultureInfo SelectedLanguage { get; set; }

        public DisplayUnitTypeProxy[] AvailableMeasures { get; } =
            { DisplayUnitTypeProxy.DUT_MILLIMETERS, DisplayUnitTypeProxy.DUT_CENTIMETERS, DisplayUnitTypeProxy.DUT_METERS };

        public DisplayUnitTypeProxy SelectedMeasure { get; set; }

        /// <summary>
        /// Saves the chosen length unit and switches the UI language to the chosen one.
        /// </summary>
        public void UpdateCultures()
        {
            _context.Settings.LengthDisplayUnit = SelectedMeasure;
            _context.Settings.Save();
            _context.Logic.UpdateUICulture(SelectedLanguage);
        }

        public void RefreshUpdatersState() => _context.Logic.Revit.RefreshUpdatersState();
    }
}
