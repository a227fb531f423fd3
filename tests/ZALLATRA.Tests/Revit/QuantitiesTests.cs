/*
 * Each test gets its own fixture, built in the constructor: two levels, four trays of one created
 * type, three ceiling mounts and a tee. The tests then check Quantities: its level list and
 * grouping by ADSK_PartNr with per-level counts, the Excel export under the view-model options,
 * the schedules RevitLogic creates and opens, and the level chosen in the level dialog. Quantities
 * loads asynchronously, so every test goes through Loaded, which waits for IsLoaded.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Electrical;
using Autodesk.Revit.DB.Structure;
using NPOI.XSSF.UserModel;
using Xunit;
using ZALLATRA.Logic.Application;
using ZALLATRA.Logic.Model;
using ZALLATRA.Logic.Resources;
using ZALLATRA.Logic.Utils;
using ZALLATRA.Revit.Documents;
using ZALLATRA.Revit.Utils;
using ZALLATRA.UI.ViewModels;
using static ZALLATRA.Logic.Model.Context;

namespace ZALLATRA.Tests.Revit
{
    /// <summary>
    /// Quantities over RevitLogic: two storeys, trays of two sizes (data filled by the updater), a tee, mounts.
    /// </summary>
    [Collection(nameof(RevitStartCollection))]
    public class QuantitiesTests
    {
        private const string Mount = "ZALLATRA_02_Assembly_06_Ceiling_STD_1S_4Level";
        private const string Tee = "ZALLATRA_01_Короб_КТ_Тройник";

        /// <summary>
        /// xUnit creates a new instance for each test, so every test starts with its own session
        /// and document.
        /// </summary>
        private readonly RevitSession _session = new();
        private readonly Level _level1;
        private readonly Level _level2;
        private readonly CableTray[] _trays;

        public QuantitiesTests()
        {
            var document = _session.Document;
            var cableTrays = _session.Get<CableTrays>();
            // The 3000 is the piece length: the type's description ends with ", 3000 мм" and the
            // trays' default quantity is 3 m.
            var proxy = cableTrays.Logic.CreateCableTrayType(cableTrays.Products.GetProductCableTrayType("KP"), cableTrays.Products.GetMaterial("M"), 2, 3000);
            var type = document.GetElementAs<CableTrayType>(proxy.Id);
            // A new project has a single level, which the tests name Level 1 at elevation 0.
            _level1 = document.GetElementsOfClass<Level>().Single();
            _level2 = document.Transaction(_ => Level.Create(document, UnitConverter.MillimetersToInternal(3000)));
            // 4 m and 2.5 m on the first storey, 2 m on the second.
            _trays = document.Transaction(_ => new[]
            {
                Tray(type, _level1, 0, 2000, 100), Tray(type, _level1, 2000, 2000, 100),
                Tray(type, _level2, 0, 2000, 100), Tray(type, _level1, 5000, 2500, 200),
            });
            document.Transaction(_ =>
            {
                // Two mounts on Level 1 and one on Level 2, so the mounts count 2 and 1 per level.
                Place(Mount, _level1, 0); Place(Mount, _level1, 1000); Place(Mount, _level2, 0);
                // The tee's data as its family would carry it.
                var tee = Place(Tee, _level1, 2000);
                // The tee gets its part number, units and count by hand.
                tee.get_Parameter(AppConstants.SharedParameters.ADSK_PartNr).Set("КТ-2М");
                tee.get_Parameter(AppConstants.SharedParameters.ADSK_Units).Set("шт.");
                tee.get_Parameter(AppConstants.SharedParameters.ADSK_Count).Set(1d);
            });
        }

        [Fact]
        public void Load_ListsStoreysAndGroupsProductsByPartNumberWithTheirLevels()
        {
            var quantities = Loaded();

            Assert.Equal(new[] { ("Level 1", 0d), ("Level 2", 3000d) }, quantities.Levels.Select(x => (x.Name, x.Elevation)));
            Assert.EndsWith(", 3000 мм", _trays[0].GetCableTrayType().get_Parameter(BuiltInParameter.ALL_MODEL_DESCRIPTION).AsString());
            var (level1, level2) = (_level1.Id.Value, _level2.Id.Value);
            // Trays 0 and 1 share type and width, so they share a part number: 2 + 2 = 4 m on
            // Level 1 and 2 m on Level 2. Tray 3 is 200 mm wide, a different part, 2.5 m. The
            // mounts' part number is expected as 06-2Л.
            Assert.Equal(new[]
            {
                // Trays in metres (their ADSK_Units), by the piece length of the type: 3 m.
                (PartNr(_trays[0]), ProductType.CableTray, 3d, $"{level1}:4 {level2}:2"),
                (PartNr(_trays[3]), ProductType.CableTray, 3d, $"{level1}:2.5"),
                ("06-2Л", ProductType.Mounting, 1d, $"{level1}:2 {level2}:1"),
                ("КТ-2М", ProductType.Fitting, 1d, $"{level1}:1"),
            }.OrderBy(x => x.Item1), quantities.ProductQuantities.OrderBy(x => x.Product.PartNr).Select(x => (x.Product.PartNr, x.ProductType, x.DefaultQuantity,
                string.Join(" ", x.LevelProductQuantities.Select(l => FormattableString.Invariant($"{l.Key}:{l.Value.InstanceQuantities.Sum()}"))))));
        }

        [Fact]
        public void Options_AreSavedAndTheExportFollowsThem()
        {
            var quantities = Loaded();
            var viewModel = new QuantitiesViewModel(quantities, null);

            viewModel.IsGroupByLevels = false;
            viewModel.IsReserveQuantity = false;

            // A new AppSettings over the same paths reads back the two false values, so the
            // setters persist. Split-by-sheets keeps its default of true.
            var saved = new AppSettings(quantities.AppPaths);
            Assert.Equal((false, false, true), (saved.IsGroupByLevels, saved.IsReserveQuantity, saved.IsSplitBySheets));
            // Not grouped: one sheet, totals over the checked levels (trays in whole 3 m pieces); a reserve (which
            // nothing in the add-in sets yet) counts only with the option.
            quantities.ProductQuantities.Single(x => x.Product.PartNr == "06-2Л").LevelProductQuantities[_level1.Id.Value].Reserve = 50;
            // The sum over levels is 9 because tray lengths are rounded up to whole pieces per
            // level: 4 m needs two 3 m pieces (6 m) and 2 m needs one (3 m). Mounts are 2 + 1 = 3,
            // and the reserve is ignored while the option is off.
            var sheets = Export(quantities, viewModel);
            Assert.Equal("ЭСКМ", sheets.Single().Key);
            Assert.Contains(new[] { "06-2Л", "шт.", "3" }, sheets.Single().Value);
            Assert.Contains(new[] { PartNr(_trays[0]), DisplayUnits.m, "9" }, sheets.Single().Value);

            viewModel.IsReserveQuantity = true;
            // With the reserve on, level 1's two mounts become 3, which fits reading 50 as a
            // percentage, plus 1 on Level 2, giving 4.
            Assert.Contains(new[] { "06-2Л", "шт.", "4" }, Export(quantities, viewModel).Single().Value);
        }

        [Fact]
        public void Export_SplitBySheets_WritesEachLevelsCheckedItemsOnItsSheet()
        {
            var quantities = Loaded();
            var viewModel = new QuantitiesViewModel(quantities, null);
            // Both options are on by default, so each level gets a sheet named after it.
            Assert.True(viewModel.IsGroupByLevels && viewModel.IsSplitBySheets);
            // The unchecked tee is left off Level 1's sheet.
            viewModel.ProductQuantities.Single(x => x.Product.PartNr == "КТ-2М").IsChecked = false;

            var sheets = Export(quantities, viewModel);

            Assert.Equal(new[] { "Level 1", "Level 2" }, sheets.Keys);
            // Per level, tray lengths round up to whole 3 m pieces: 4 m gives 6, 2.5 m gives 3,
            // and Level 2's 2 m gives 3.
            Assert.Equal(new[]
            {
                new[] { PartNr(_trays[0]), DisplayUnits.m, "6" }, new[] { PartNr(_trays[3]), DisplayUnits.m, "3" }, new[] { "06-2Л", "шт.", "2" },
            }, sheets["Level 1"]);
            Assert.Equal(new[] { new[] { PartNr(_trays[0]), DisplayUnits.m, "3" }, new[] { "06-2Л", "шт.", "1" } }, sheets["Level 2"]);
        }

        [Fact]
        public async Task Schedules_CreateListAndOpen()
        {
            var revit = Loaded().Logic.Revit;
            revit.CreateSchedule();
            // Each call adds a schedule; the names are numbered 1 and 2 in creation order.
            revit.CreateSchedule();

            var schedules = await revit.GetSchedules();
            var name = $"ZALLATRA_{ProjectLocalization.Quantities}";
            Assert.Equal(new[] { name + " 1", name + " 2" }, schedules.Select(x => x.Name));
            var schedule = _session.Document.GetElementAs<ViewSchedule>(schedules[0].Id);
            var definition = schedule.Definition;
            // An invalid category id makes the schedule multi-category, and turning off itemizing
            // makes it one row per product.
            Assert.Equal((ElementId.InvalidElementId, false), (definition.CategoryId, definition.IsItemized));
            string Field(ScheduleFieldId id) => definition.GetField(id).GetName();
            Assert.Equal(new[] { ("ADSK_Manufacturer", ScheduleFilterType.Contains, ProjectLocalization.Manufacturer), ("ADSK_Description", ScheduleFilterType.GreaterThan, "") },
                definition.GetFilters().Select(x => (Field(x.FieldId), x.FilterType, x.GetStringValue())));
            Assert.Equal(new[] { "ADSK_Type", "ADSK_Description" }, definition.GetSortGroupFields().Select(x => Field(x.FieldId)));
            // Headings (Group and Floor hidden), then a row a product: the trays by total length, the mounts by count.
            var rows = schedules[0].Items.Select(x => x.Split('\t')).ToArray();
            Assert.Equal(new[] { "Поз.", "Наименование и техническая характеристика", "Тип, марка, обозначение документа, опросного листа", "Код продукции",
                "Поставщик", "Ед. измерения", "Кол.", "Масса 1 ед., кг", "Примечание" }, rows[0]);
            // Unlike the export, the schedule gives raw totals: 4 + 2 = 6 m and 2.5 m with no
            // piece rounding, and 3 mounts across both levels.
            Assert.Equal(new[] { ("06-2Л", "шт.", "3"), (PartNr(_trays[0]), DisplayUnits.m, "6"), (PartNr(_trays[3]), DisplayUnits.m, "2.5") },
                rows.Skip(1).Select(x => (x[3], x[5], x[6])));

            revit.OpenSchedule(schedules[1].Id);
            Assert.Equal(schedules[1].Id, _session.UIDocument.ActiveView.Id.Value);
            // The id −1 and an id with no element leave the active view on the schedule opened
            // before.
            revit.OpenSchedule(-1);
            revit.OpenSchedule(999999);
            Assert.Equal(schedules[1].Id, _session.UIDocument.ActiveView.Id.Value);
        }

        /// <summary>
        /// SelectLevelWindow's view model with the callback QuantitiesViewModel.SelectLevel gives it.
        /// </summary>
        [Fact]
        public void SelectLevel_Ok_SetsTheLevelThatRevitLogicTakesAsActive()
        {
            var quantities = Loaded();
            // The callback stores the chosen level's id in the shared RuntimeSettings, as
            // QuantitiesViewModel.SelectLevel would.
            var viewModel = new SelectLevelViewModel(quantities, level => quantities.RuntimeSettings.LastLevelId = level.Id);
            // With no last level stored, the first level is selected.
            Assert.Equal(_level1.Id.Value, viewModel.SelectedLevel.Id);

            viewModel.SelectedLevel = viewModel.Levels[1];
            // OK runs the callback with the level chosen just above.
            viewModel.OkCommand.Execute(null);

            // RevitLogic reads the RuntimeSettings of the services' scope, as the session does.
            var runtimeSettings = _session.Get<RuntimeSettings>();
            Assert.Same(runtimeSettings, quantities.RuntimeSettings);
            // GetActiveLevel resolves the stored id to Level 2, the level RevitLogic would take as
            // active.
            Assert.Equal(_level2.Id, LevelUtils.GetActiveLevel(_session.Document, runtimeSettings.LastLevelId).Id);
        }

        private Quantities Loaded()
        {
            var quantities = _session.Get<Quantities>();
            // Polls for up to 5000 ms; the assert fails if loading has not finished by then.
            Assert.True(SpinWait.SpinUntil(() => quantities.IsLoaded, 5000));
            return quantities;
        }

        /// <summary>
        /// The view model's export past its dialog; per sheet, each item's part number, unit and count.
        /// </summary>
        private static Dictionary<string, string[][]> Export(Quantities quantities, QuantitiesViewModel viewModel)
        {
            // A random file name in the temp folder keeps parallel or repeated runs from sharing a
            // workbook.
            var file = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".xlsx");
            quantities.Logic.ExportToExcel.Export(viewModel.ProductQuantities, viewModel.CheckedLevels, file);
            using var stream = File.OpenRead(file);
            var workbook = new XSSFWorkbook(stream);
            File.Delete(file);
            // Row 0 is skipped as the heading, and rows with no cell in column 3 are dropped.
            // Columns 3, 5 and 6 give part number, unit and count, and the count is formatted
            // invariantly, so 2.5 stays "2.5".
            return Enumerable.Range(0, workbook.NumberOfSheets).Select(workbook.GetSheetAt).ToDictionary(x => x.SheetName, sheet =>
                Enumerable.Range(1, sheet.LastRowNum).Select(sheet.GetRow).Where(x => x?.GetCell(3) != null)
                    .Select(x => new[] { x.GetCell(3).StringCellValue, x.GetCell(5).StringCellValue, x.GetCell(6).NumericCellValue.ToString(CultureInfo.InvariantCulture) }).ToArray());
        }

        private CableTray Tray(CableTrayType type, Level level, double x, double length, double width)
        {
            // Each tray lies 2500 mm above its level, along X at Y 0.
            var z = level.Elevation + UnitConverter.MillimetersToInternal(2500);
            var tray = CableTray.Create(_session.Document, type.Id, Point(x, z), Point(x + length, z), level.Id);
            tray.get_Parameter(BuiltInParameter.RBS_CABLETRAY_HEIGHT_PARAM).Set(UnitConverter.MillimetersToInternal(50));
            tray.get_Parameter(BuiltInParameter.RBS_CABLETRAY_WIDTH_PARAM).Set(UnitConverter.MillimetersToInternal(width));
            return tray;
        }

        private FamilyInstance Place(string familyName, Level level, double x)
        {
            var document = _session.Document;
            var family = document.GetFamilyByName(familyName);
            if (family is null)
                document.LoadFamily(_session.Get<AppPaths>().GetFamilyPath2019(_session.Get<AppSettings>(), familyName), out family);
            var symbol = (FamilySymbol)document.GetElement(family.GetFamilySymbolIds().First());
            // The symbol is activated before placement, since Revit needs an active symbol to
            // create an instance.
            symbol.Activate();
            return document.Create.NewFamilyInstance(Point(x, level.Elevation), symbol, level, StructuralType.NonStructural);
        }

        /// <summary>
        /// Only x is given in millimetres; z is already in internal feet, taken from elevations.
        /// </summary>
        private static XYZ Point(double x, double z) => new(UnitConverter.MillimetersToInternal(x), 0, z);

        private static string PartNr(Element element) => element.get_Parameter(AppConstants.SharedParameters.ADSK_PartNr).AsString();
    }
}
