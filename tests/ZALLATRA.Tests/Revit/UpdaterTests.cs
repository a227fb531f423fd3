/*
 * Tests how the shared parameters are bound and how the cable tray updaters fill them in as
 * transactions commit. Each test works on a fresh session document. The helpers add a catalogue
 * tray type and then draw trays of it, each in its own transaction. The updaters run when that
 * transaction commits, so the assertions can read the tray's shared parameters by GUID right after
 * the helper returns. Text and Number read those values as string and double.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Electrical;
using Xunit;
using ZALLATRA.Logic.Application;
using ZALLATRA.Logic.Model;
using ZALLATRA.Logic.Resources;
using ZALLATRA.Logic.Utils;
using ZALLATRA.Revit.Documents;
using ZALLATRA.Revit.Logic.Parameters;
using ZALLATRA.Revit.Utils.Updaters;
using static ZALLATRA.Logic.Model.Context;

namespace ZALLATRA.Tests.Revit
{
    /// <summary>
    /// The shared parameters and the cable tray updaters, as Revit (the stand-in) calls them when a
    /// transaction that adds or changes trays commits.
    /// </summary>
    [Collection(nameof(RevitStartCollection))]
    public class UpdaterTests
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so every test gets its own session and
        /// document; the registered updaters are static, which is why the class joins the
        /// non-parallel collection.
        /// </summary>
        private readonly RevitSession _session = new();

        private Document Document => _session.Document;

        [Fact]
        public void AddSharedParameters_BindsThemToTraysAndFittings_ASecondCallAddsNothing()
        {
            // Every shared parameter must be bound to both of these categories.
            var categories = new[] { BuiltInCategory.OST_CableTray, BuiltInCategory.OST_CableTrayFitting }
                .Select(x => Category.GetCategory(Document, x)).ToList();
            // Each public static field holds one parameter's Guid, so a parameter added there is
            // checked here with no other change.
            var fields = typeof(AppConstants.SharedParameters).GetFields(BindingFlags.Public | BindingFlags.Static);

            Assert.All(fields, field =>
            {
                var definition = SharedParameterElement.Lookup(Document, (Guid)field.GetValue(null)).GetDefinition();
                // The parameter's name must match the field's name.
                Assert.Equal(field.Name, definition.Name);
                var binding = Assert.IsType<InstanceBinding>(Document.ParameterBindings.get_Item(definition));
                Assert.All(categories, x => Assert.True(binding.Categories.Contains(x), x.Name));
            });

            // Pointing the application at another shared-parameters file before the second call
            // checks two things: the call restores the user's file name afterwards, and it does
            // not add the parameters again.
            _session.Application.SharedParametersFilename = "user.txt";
            _session.Get<SharedParametersLogic>().AddSharedParameters();

            // One binding and one element per field means the second call added nothing.
            Assert.Equal(fields.Length, Document.ParameterBindings.Size);
            Assert.Equal(fields.Length, Document.GetElementsOfClass<SharedParameterElement>().Count());
            Assert.Equal("user.txt", _session.Application.SharedParametersFilename);
        }

        [Fact]
        public void NewTray_OfAZallatraType_GetsItsCatalogueData_OfAnotherTypeNoPartNumber()
        {
            var type = CreateZallatraType("M");
            var tray = CreateTray(type, 50, 100);
            var other = CreateTray(Document.GetElementsOfClass<CableTrayType>().First(x => !x.Name.StartsWith("ZALLATRA")), 50, 100);
            var product = _session.Get<Products>().GetProductCableTray("KP", "M", 3000, 50, 100);

            // The description is the type's model description followed by height × width in mm,
            // here 50 × 100.
            Assert.Equal($"{type.get_Parameter(BuiltInParameter.ALL_MODEL_DESCRIPTION).AsString()} 50 × 100", Text(tray, AppConstants.SharedParameters.ADSK_Description));
            // The part number is the class 2 given in CreateZallatraType, a hyphen, then the KP /
            // M / 3000 mm / 50 × 100 product's description.
            Assert.Equal("2-" + product.Description, Text(tray, AppConstants.SharedParameters.ADSK_PartNr));
            Assert.Equal(product.CableTrayType.Code, Text(tray, AppConstants.SharedParameters.ADSK_Type));
            Assert.Equal(ProjectLocalization.Manufacturer, Text(tray, AppConstants.SharedParameters.ADSK_Manufacturer));
            // The units are metres and the count is 2.0, the tray's 2000 mm length in metres,
            // compared to 6 decimal places.
            Assert.Equal(DisplayUnits.m, Text(tray, AppConstants.SharedParameters.ADSK_Units));
            Assert.Equal(2.0, Number(tray, AppConstants.SharedParameters.ADSK_Count), 6);
            Assert.Equal(product.Weight, Number(tray, AppConstants.SharedParameters.ADSK_Weight));
            Assert.Equal(product.Weight, Number(tray, AppConstants.SharedParameters.ADSK_Weight_Element));

            // A tray whose type name doesn't start with ZALLATRA gets no catalogue data; both null
            // and empty are accepted.
            Assert.True(string.IsNullOrEmpty(Text(other, AppConstants.SharedParameters.ADSK_PartNr)));
            Assert.True(string.IsNullOrEmpty(Text(other, AppConstants.SharedParameters.ADSK_Manufacturer)));
        }

        [Fact]
        public void ChangedSizeOrType_UpdatesTheData_KeepsTheOffset_WithoutTheUpdatersReactingToTheirOwnChanges()
        {
            var tray = CreateTray(CreateZallatraType("M"), 50, 100);
            var otherType = CreateZallatraType("N");

            // Each change commits in its own transaction, so the updaters run before the next
            // assertion; the width goes from 100 to 200 mm.
            Document.Transaction(_ => tray.get_Parameter(BuiltInParameter.RBS_CABLETRAY_WIDTH_PARAM).Set(UnitConverter.MillimetersToInternal(200)));
            Assert.EndsWith("50 × 200", Text(tray, AppConstants.SharedParameters.ADSK_Description));
            Assert.Equal("2-" + _session.Get<Products>().GetProductCableTray("KP", "M", 3000, 50, 200).Description, Text(tray, AppConstants.SharedParameters.ADSK_PartNr));

            // Switching to the type of material N keeps the size at 50 × 200, so only the material
            // in the looked-up product changes.
            Document.Transaction(_ => tray.ChangeTypeId(otherType.Id));
            Assert.Equal("2-" + _session.Get<Products>().GetProductCableTray("KP", "N", 3000, 50, 200).Description, Text(tray, AppConstants.SharedParameters.ADSK_PartNr));

            // The offset of 3000 mm set in CreateTray survives both updates.
            Assert.Equal(3000, UnitConverter.MillimetersFromInternal(tray.LevelOffset), 6);
            // Revit calls the updaters again for the changes they make and disables one that loops.
            Assert.All(_session.Get<List<Updater>>(), x => Assert.True(x.IsEnabled));
        }

        [Fact]
        public void UpdatersSwitchedOff_LeaveNewTraysAsTheyAre_SwitchedOnAgainTheyWork()
        {
            var type = CreateZallatraType("M");
            var logic = _session.Get<Setting>().Logic;

            // The switch goes through the settings logic and turns off every updater in the
            // session's list.
            logic.UpdateIsUpdatersEnabled(false);
            Assert.All(_session.Get<List<Updater>>(), x => Assert.False(x.IsEnabled));
            // A tray drawn while the updaters are off gets no part number.
            Assert.True(string.IsNullOrEmpty(Text(CreateTray(type, 50, 100), AppConstants.SharedParameters.ADSK_PartNr)));

            logic.UpdateIsUpdatersEnabled(true);
            // Once they are on again, a new tray gets the class prefix "2-".
            Assert.StartsWith("2-", Text(CreateTray(type, 50, 100), AppConstants.SharedParameters.ADSK_PartNr));
        }

        /// <summary>
        /// A type as the Create cable tray window adds it: KP, class 2, 3000 mm, of the material given.
        /// </summary>
        private CableTrayType CreateZallatraType(string material)
        {
            var cableTrays = _session.Get<CableTrays>();
            // The type is made with class 2 and a 3000 mm length; the returned proxy's name is
            // used to find the Revit type.
            var proxy = cableTrays.Logic.CreateCableTrayType(cableTrays.Products.GetProductCableTrayType("KP"), cableTrays.Products.GetMaterial(material), 2, 3000);
            // Single fails the test if no type, or more than one, has that name.
            return Document.GetElementsOfClass<CableTrayType>().Single(x => x.Name == proxy.Name);
        }

        /// <summary>
        /// A tray 2 m long, 3000 mm above the level, of the size given in mm, created in one transaction.
        /// </summary>
        private CableTray CreateTray(CableTrayType type, double height, double width) => Document.Transaction(_ =>
        {
            var level = Document.GetElementsOfClass<Level>().First();
            // The tray's height is the first level's elevation plus 3000 mm in internal units, so
            // its level offset is 3000 mm.
            var z = level.Elevation + UnitConverter.MillimetersToInternal(3000);
            // The tray runs from x = 0 to x = 2000 mm along X at that height, making it 2 m long
            // and horizontal.
            var tray = CableTray.Create(Document, type.Id, new XYZ(0, 0, z), new XYZ(UnitConverter.MillimetersToInternal(2000), 0, z), level.Id);
            tray.get_Parameter(BuiltInParameter.RBS_CABLETRAY_HEIGHT_PARAM).Set(UnitConverter.MillimetersToInternal(height));
            tray.get_Parameter(BuiltInParameter.RBS_CABLETRAY_WIDTH_PARAM).Set(UnitConverter.MillimetersToInternal(width));
            return tray;
        });

        /// <summary>
        /// The parameter is found by its GUID; unset text values may come back null, which the
        /// callers allow for.
        /// </summary>
        private static string Text(Element element, Guid guid) => element.get_Parameter(guid).AsString();

        private static double Number(Element element, Guid guid) => element.get_Parameter(guid).AsDouble();
    }
}
