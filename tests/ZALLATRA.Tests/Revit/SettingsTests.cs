/*
 * Checks that the settings view model over the session's Setting keeps its choices pending until
 * UpdateCultures and RefreshUpdatersState store them. It then checks that views opened later, the
 * shared UI culture and the updater registry all follow the stored values. The static
 * UILocalization culture is put back in a finally block, so later tests start from ru-RU.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Autodesk.Revit.DB;
using Xunit;
using ZALLATRA.Logic.Model.RevitProxy;
using ZALLATRA.Logic.Resources;
using ZALLATRA.Logic.Utils;
using ZALLATRA.Revit.Utils.Updaters;
using ZALLATRA.UI.ViewModels;
using static ZALLATRA.Logic.Model.Context;

namespace ZALLATRA.Tests.Revit
{
    [Collection(nameof(RevitStartCollection))]
    public class SettingsTests
    {
        /// <summary>
        /// SettingsCommand's window over the add-in's Setting, through its view model (the window is WPF):
        /// closing it unconfirmed saves nothing; OK (UpdateCultures, then RefreshUpdatersState) saves the
        /// language and measure that the next windows show.
        /// </summary>
        [Fact]
        public void Ok_SavesLanguageAndMeasure_CancelSavesNothing()
        {
            var session = new RevitSession();
            var viewModel = new SettingsViewModel(session.Get<Setting>());
            // The list order is fixed, so index 1 below picks en-US.
            Assert.Equal(new[] { "ru-RU", "en-US" }, viewModel.AvailableLanguages.Select(x => x.Name));

            viewModel.SelectedLanguage = viewModel.AvailableLanguages[1];
            viewModel.SelectedMeasure = DisplayUnitTypeProxy.DUT_METERS;
            // Setting the view model's properties alone leaves the stored settings at their
            // defaults: ru-RU and millimetres.
            var unsaved = session.Get<Setting>().Settings;
            Assert.Equal(("ru-RU", DisplayUnitTypeProxy.DUT_MILLIMETERS), (unsaved.UICulture, unsaved.LengthDisplayUnit));

            try
            {
                viewModel.UpdateCultures();
                viewModel.RefreshUpdatersState();

                var saved = session.Get<Setting>().Settings;
                Assert.Equal(("en-US", DisplayUnitTypeProxy.DUT_METERS), (saved.UICulture, saved.LengthDisplayUnit));
                // The static UI culture switches too, so localized strings such as the title come
                // out in English.
                Assert.Equal(("en-US", "Settings"), (UILocalization.Culture.Name, UILocalization.Title));

                var createCableTray = new CreateCableTrayViewModel(session.Get<CableTrays>());
                // A window opened after saving shows lengths in metres, so its offset reads "3",
                // that is 3 m or 3000 mm.
                Assert.Equal((DisplayUnits.m, "3"), (createCableTray.LengthUnit, createCableTray.Offset));
                // MountingSystemViewModel can't load under Mono (no WPF): its LengthUnit is this.
                Assert.Equal(DisplayUnits.m, session.Get<CableTrays>().Settings.LengthDisplayUnit.GetDisplayUnit());

                // The ids are taken once, so the same updaters are checked before and after they
                // are switched off.
                var updaterIds = session.Get<List<Updater>>().Select(x => x.GetUpdaterId()).ToList();
                Assert.All(updaterIds, x => Assert.True(UpdaterRegistry.IsUpdaterEnabled(x)));
                // This switch goes through the stored settings, not the view model;
                // RefreshUpdatersState reads it back and disables every updater in the list.
                saved.IsUpdatersEnabled = false;
                saved.Save();
                viewModel.RefreshUpdatersState();
                Assert.All(updaterIds, x => Assert.False(UpdaterRegistry.IsUpdaterEnabled(x)));
            }
            finally
            {
                // UILocalization.Culture is static and shared by the tests in the collection, so
                // the default is restored even when an assertion fails.
                UILocalization.Culture = new CultureInfo("ru-RU");
            }
        }
    }
}
