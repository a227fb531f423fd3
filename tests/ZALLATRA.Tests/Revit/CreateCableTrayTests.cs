/*
 * Drives the cable tray window's context against a RevitSession: listing existing types and
 * shipped families, creating types from templates, loading fitting families, setting the project
 * default type and placing a tray. Each test builds its own session and takes the CableTrays
 * context from it with session.Get. The collection attribute puts the class in the
 * RevitStartCollection collection, and xUnit runs the tests of one collection one at a time.
 * TrayWatcher registers a Revit updater so a test can capture trays while the transaction creating
 * them commits.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Electrical;
using Autodesk.Revit.UI;
using Xunit;
using ZALLATRA.Logic;
using ZALLATRA.Logic.Application;
using ZALLATRA.Logic.Model;
using ZALLATRA.Logic.Model.RevitProxy;
using ZALLATRA.Logic.Resources;
using ZALLATRA.Logic.Utils;
using ZALLATRA.Revit.Documents;
using static ZALLATRA.Logic.Model.Context;

namespace ZALLATRA.Tests.Revit
{
    /// <summary>
    /// Create cable tray: the window's context (CableTrays) over RevitLogic on a stand-in project.
    /// </summary>
    [Collection(nameof(RevitStartCollection))]
    public class CreateCableTrayTests
    {
        /// <summary>
        /// The length is fixed at 3000, so two calls with the same type, material and class ask for
        /// the same cable tray type.
        /// </summary>
        private static CableTrayTypeProxy AddType(CableTrays cableTrays, string type, string material, int @class) =>
            cableTrays.Logic.CreateCableTrayType(cableTrays.Products.GetProductCableTrayType(type), cableTrays.Products.GetMaterial(material), @class, 3000);

        [Fact]
        public void Opening_ListsTheProjectsTypesAndTheShippedFamilies()
        {
            var session = new RevitSession();
            var document = session.Document;
            const string loadedFamily = "ZALLATRA_01_Короб_КТ_Тройник";
            // Inside one transaction the first existing cable tray type is duplicated under the
            // naming pattern, given the model string the logic parses, made the default, and one
            // shipped family is loaded, all before the context is requested.
            var type = document.Transaction(_ =>
            {
                var zallatra = document.GetElementsOfClass<CableTrayType>().First().Duplicate("ZALLATRA_2_KP_3000_M");
                zallatra.get_Parameter(BuiltInParameter.ALL_MODEL_MODEL).Set("2_KP_M_3000");
                document.SetDefaultElementTypeId(ElementTypeGroup.CableTrayType, zallatra.Id);
                document.LoadFamily(session.Get<AppPaths>().GetFamilyPath2019(session.Get<AppSettings>(), loadedFamily));
                return zallatra;
            });

            // The context is requested only after the transaction, and the assertions show it
            // reflects the prepared document.
            var cableTrays = session.Get<CableTrays>();

            // Exactly one type is recognised; its proxy is also the selection and carries the
            // values parsed from "2_KP_M_3000".
            var proxy = Assert.Single(cableTrays.CableTrayTypes);
            Assert.Same(proxy, cableTrays.SelectedCableTrayType);
            Assert.Equal((type.Id.Value, 2, "KP", "M", 3000),
                (proxy.Id, proxy.Class, proxy.ProductCableTrayType.Id, proxy.Material.Id, proxy.Length));
            // Every .rfa in the 2019 folder is listed, but only the family loaded into the
            // document has IsLoaded set.
            var files = Directory.GetFiles(cableTrays.AppPaths.GetFamiliesPath2019(cableTrays.Settings), "*.rfa");
            Assert.Equal(files.Length, cableTrays.Families.Count);
            Assert.Equal(new[] { loadedFamily }, cableTrays.Families.Where(x => x.IsLoaded).Select(x => x.Name));
        }

        [Fact]
        public void CreateCableTrayType_DuplicatesATemplateOfTheShapeOnce()
        {
            var session = new RevitSession();
            var cableTrays = session.Get<CableTrays>();

            var proxy = AddType(cableTrays, "LP", "N", 3);

            // The new type is found by the proxy's name; for LP it has the Ladder shape, and its
            // model parameter reads class, type, material and length as "3_LP_N_3000".
            var type = session.Document.GetElementsOfClass<CableTrayType>().Single(x => x.Name == proxy.Name);
            Assert.Equal(type.Id.Value, proxy.Id);
            Assert.Equal(CableTrayShape.Ladder, type.ShapeType);
            Assert.Equal(new[] { ProjectLocalization.Manufacturer, "3_LP_N_3000", ContextLogic.GetCableTrayTypeDescription(proxy) },
                new[] { BuiltInParameter.ALL_MODEL_MANUFACTURER, BuiltInParameter.ALL_MODEL_MODEL, BuiltInParameter.ALL_MODEL_DESCRIPTION }
                    .Select(x => type.get_Parameter(x).AsString()));

            // Repeating the call returns the same proxy and leaves the number of cable tray types
            // unchanged, so no second duplicate is made.
            var count = session.Document.GetElementsOfClass<CableTrayType>().Count();
            Assert.Same(proxy, AddType(cableTrays, "LP", "N", 3));
            Assert.Equal(count, session.Document.GetElementsOfClass<CableTrayType>().Count());
        }

        [Fact]
        public async Task LoadFittingFamilies_LoadsTheChosenFamiliesAndSetsSymbolsOfClassAndMaterial()
        {
            var session = new RevitSession();
            var cableTrays = session.Get<CableTrays>();
            var logic = cableTrays.Logic;
            var proxy = AddType(cableTrays, "KP", "M", 2);
            // The choices the fittings window offers first.
            proxy.Elbow = logic.GetElbowFamilies(proxy).First();
            proxy.ElbowIn = logic.GetElbowInFamilies(proxy).First();
            proxy.ElbowOut = logic.GetElbowOutFamilies(proxy).First();
            proxy.Tee = logic.GetTeeFamilies(proxy).First();
            proxy.Cross = logic.GetCrossFamilies(proxy).First();
            proxy.Transition = logic.GetTransitionFamilies(proxy).First();

            // Elbow in and out are read back through their element id parameters, the other four
            // through the type's properties.
            await logic.Revit.LoadFittingFamilies(proxy);

            var document = session.Document;
            var type = document.GetElementAs<CableTrayType>(proxy.Id);
            var symbols = new[]
            {
                type.Elbow,
                document.GetElementAs<FamilySymbol>(type.get_Parameter(BuiltInParameter.RBS_CABLETRAY_ELBOWIN_ID_PARAM).AsElementId()),
                document.GetElementAs<FamilySymbol>(type.get_Parameter(BuiltInParameter.RBS_CABLETRAY_ELBOWOUT_ID_PARAM).AsElementId()),
                type.Tee, type.Cross, type.Transition
            };
            // Each slot's family name must match the chosen family in the same order; an empty
            // slot gives a null name and fails.
            Assert.Equal(new[] { proxy.Elbow, proxy.ElbowIn, proxy.ElbowOut, proxy.Tee, proxy.Cross, proxy.Transition }.Select(x => x.Name),
                symbols.Select(x => x?.FamilyName));
            // Class 2, material M, whose symbols are named with the Cyrillic letter.
            Assert.All(symbols, x => Assert.Equal("2_М", x.Name));
        }

        [Fact]
        public async Task LoadFamily_MissingOrUnreadableFileGivesFalseAndIsReported()
        {
            var session = new RevitSession();
            var cableTrays = session.Get<CableTrays>();
            // This one starts with IsLoaded true, so a failed load is shown to reset it to false.
            var missing = new FamilyProxy { Name = "ZALLATRA_01_Missing", IsLoaded = true };
            var unreadable = new FamilyProxy { Name = "ZALLATRA_01_Unreadable" };
            // An upgraded copy only: the folder of 2019 files, which lists the families, stays as shipped.
            var upgradedCopy = cableTrays.AppPaths.GetFamilyPath(cableTrays.Settings, unreadable.Name);
            // Plain text in place of a family makes the load fail with a FormatException, the
            // second exception expected below.
            File.WriteAllText(upgradedCopy, "not a family");
            var reported = new List<Exception>();
            EventHandler<Exception> report = (_, exception) => reported.Add(exception);

            // OnException is a static event, so the handler is removed and the copy deleted in
            // finally even when an assertion fails.
            Logger.OnException += report;
            try
            {
                // Neither failure escapes LoadFamily; both return false and are reported through
                // the logger.
                Assert.False(await cableTrays.Logic.LoadFamily(missing));
                Assert.False(await cableTrays.Logic.LoadFamily(unreadable));
            }
            finally
            {
                Logger.OnException -= report;
                File.Delete(upgradedCopy);
            }

            Assert.False(missing.IsLoaded);
            Assert.Null(session.Document.GetFamilyByName(missing.Name));
            // Order matters: the missing file reports FileNotFoundException first, then the
            // unreadable copy reports FormatException.
            Assert.Equal(new[] { typeof(FileNotFoundException), typeof(FormatException) }, reported.Select(x => x.GetType()));
        }

        [Fact]
        public void UpdateAndSelectCableTrayType_MakeTheTypeTheProjectsDefault()
        {
            var session = new RevitSession();
            var cableTrays = session.Get<CableTrays>();
            var first = AddType(cableTrays, "KP", "M", 2);
            AddType(cableTrays, "LP", "N", 3);
            // Reads the document's current default cable tray type each time it is called.
            long Default() => session.Document.GetDefaultElementTypeId(ElementTypeGroup.CableTrayType).Value;

            // The main window's type list.
            cableTrays.Logic.UpdateCableTrayType(first);
            Assert.Equal(first.Id, Default());

            // OK in the fittings window: every type is updated, then the chosen one selected.
            cableTrays.Logic.UpdateAllCableTrays();
            cableTrays.Logic.SelectCableTrayType(first);
            Assert.Equal(first.Id, Default());
        }

        [Fact]
        public async Task CreateCableTray_PlacesTheSizeOnTheLevelPostsCreateSimilarAndRemovesIt()
        {
            var session = new RevitSession();
            var document = session.Document;
            var cableTrays = session.Get<CableTrays>();
            // LP-60 at size 60 by 200 and an offset of 2500 mm converted to internal units; the
            // captured tuple expects height 60 and width 200.
            var proxy = AddType(cableTrays, "LP-60", "M", 2);
            cableTrays.Logic.UpdateSelectedCableTraySize(new CableTraySize(60, 200));
            cableTrays.Logic.UpdateOffset(UnitConverter.MillimetersToInternal(2500));

            // The watcher is registered before CreateCableTray, since an updater only sees trays
            // added after its trigger exists.
            var added = new TrayWatcher(session.UIDocument).Added;

            cableTrays.Logic.Revit.CreateCableTray();

            // The single captured tray had the new type, the active view's level, the chosen size
            // and offset, and was selected at commit; afterwards Create Similar is the last posted
            // command and no CableTray remains.
            Assert.Equal((proxy.Id, document.ActiveView.GenLevel.Id, 60d, 200d, 2500d, true), Assert.Single(added));
            // The 60 mm height also joins the document's cable tray sizes.
            Assert.True(CableTraySizes.GetCableTraySizes(document).Contains(UnitConverter.MillimetersToInternal(60)));
            Assert.Equal(RevitCommandId.LookupPostableCommandId(PostableCommand.CreateSimilar), session.UIApplication.PostedCommands.Last());
            Assert.Empty(document.GetElementsOfClass<CableTray>());
        }

        /// <summary>
        /// The trays as their creating transaction commits them (a Revit updater on tray addition).
        /// </summary>
        private sealed class TrayWatcher : IUpdater
        {
            /// <summary>
            /// Fresh GUIDs for the add-in and updater ids let each test register its own watcher
            /// without clashing with one from an earlier test.
            /// </summary>
            private readonly UpdaterId _id = new UpdaterId(new AddInId(Guid.NewGuid()), Guid.NewGuid());
            private readonly UIDocument _uiDocument;

            public TrayWatcher(UIDocument uiDocument)
            {
                _uiDocument = uiDocument;
                UpdaterRegistry.RegisterUpdater(this);
                UpdaterRegistry.AddTrigger(_id, new ElementClassFilter(typeof(CableTray)), Element.GetChangeTypeElementAddition());
            }

            public List<(long Type, ElementId Level, double Height, double Width, double Offset, bool Selected)> Added { get; } = new();

            /// <summary>
            /// Runs as the adding transaction commits, so the selection read here is the one in
            /// effect at that moment; dimensions are converted to millimetres for comparison.
            /// </summary>
            public void Execute(UpdaterData data) => Added.AddRange(data.GetAddedElementIds()
                .Select(id => (CableTray)data.GetDocument().GetElement(id))
                .Select(x => (x.GetTypeId().Value, x.LevelId, Mm(x.Height), Mm(x.Width), Mm(x.LevelOffset),
                    _uiDocument.Selection.GetElementIds().Contains(x.Id))));

            public string GetAdditionalInformation() => string.Empty;
            public ChangePriority GetChangePriority() => ChangePriority.MEPFixtures;
            public UpdaterId GetUpdaterId() => _id;
            public string GetUpdaterName() => nameof(TrayWatcher);
        }

        /// <summary>
        /// Rounding to 6 decimals drops floating-point noise from the internal-unit round trip, so
        /// values such as 2500 compare exactly.
        /// </summary>
        private static double Mm(double value) => Math.Round(UnitConverter.MillimetersFromInternal(value), 6);
    }
}
