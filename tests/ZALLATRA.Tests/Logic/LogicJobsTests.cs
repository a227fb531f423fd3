/*
 * Exercises the application logic without the host: settings persistence, the product catalogue,
 * cable tray type creation and parsing, family listing, quantity regrouping and Excel export.
 * xUnit creates a new instance for each test and disposes it afterwards, so every test gets its
 * own folder under the temp path and loses it at the end. NewPaths lays out a data folder and an
 * add-in folder whose families subfolder receives empty .rfa files with the requested names.
 * NewContext wraps those paths in a CableTrays context with a fresh Products catalogue and a
 * DesignRevitLogic, so family listing sees only the files a test names.
 */
using System;
using System.IO;
using System.Linq;
using NPOI.XSSF.UserModel;
using Xunit;
using ZALLATRA.Logic.Application;
using ZALLATRA.Logic.Model;
using ZALLATRA.Logic.Model.Design;
using ZALLATRA.Logic.Model.RevitProxy;
using ZALLATRA.Logic.Resources;

namespace ZALLATRA.Tests.Logic
{
    /// <summary>
    /// The jobs of ZALLATRA.Logic through its own classes, each test in its own temp folders.
    /// </summary>
    public class LogicJobsTests : IDisposable
    {
        /// <summary>
        /// The GUID in "N" format (32 hex digits, no dashes) keeps repeated or parallel runs from
        /// sharing a folder.
        /// </summary>
        private readonly string _root = Path.Combine(Path.GetTempPath(), "ZALLATRA.Tests", Guid.NewGuid().ToString("N"));

        public void Dispose()
        {
            // The recursive delete removes everything NewPaths and the export wrote; the existence
            // check covers tests that never created the folder.
            if (Directory.Exists(_root))
                Directory.Delete(_root, true);
        }

        /// <summary>
        /// Paths in the temp folder, with the given family files in the shipped families folder.
        /// </summary>
        private AppPaths NewPaths(params string[] families)
        {
            // Files are created empty; the tests here depend only on their names.
            var folder = Path.Combine(_root, "AddIn", "Families", "ru", "2019");
            Directory.CreateDirectory(folder);
            families.ToList().ForEach(x => File.WriteAllText(Path.Combine(folder, x + ".rfa"), ""));
            return new AppPaths(Path.Combine(_root, "Data"), Path.Combine(_root, "AddIn"));
        }

        private Context NewContext(params string[] families) =>
            new Context.CableTrays(NewPaths(families), new Products(), new DesignRevitLogic());

        [Fact]
        public void Settings_AreSavedAndLoaded()
        {
            var paths = NewPaths();
            // A fresh data folder has no settings file yet, so Class reads as its default of 4.
            Assert.Equal(4, new AppSettings(paths).Class);

            var settings = new AppSettings(paths) { Class = 2, LengthDisplayUnit = DisplayUnitTypeProxy.DUT_METERS };
            // Save writes to disk, and the second AppSettings reads that file back rather than
            // sharing state with the first.
            settings.Save();
            var loaded = new AppSettings(paths);
            Assert.Equal(2, loaded.Class);
            Assert.Equal(DisplayUnitTypeProxy.DUT_METERS, loaded.LengthDisplayUnit);

            // A hand-written file holding only a bare language still loads, and UICulture comes
            // back widened to "en-US".
            File.WriteAllText(paths.AppSettings, "{\"UICulture\":\"en\"}");
            Assert.Equal("en-US", new AppSettings(paths).UICulture);
        }

        [Fact]
        public void Products_ReadTheCatalogue()
        {
            var products = new Products();

            // The catalogue's order is asserted, so reordering its data breaks these sequences.
            Assert.Equal(new[] { "KP", "KP-P", "LP", "LP-60", "LPZ" }, products.CableTrayTypes.Select(x => x.Id));
            Assert.Equal(new[] { "M", "N", "L" }, products.Materials.Select(x => x.Id));
            Assert.Equal(new[] { 2, 3, 4 }, products.Classes);
            Assert.All(products.CableTrayTypes, x => Assert.NotEmpty(x.CableTrays));
            Assert.All(products.CableTrayTypes, x => Assert.NotNull(x.Image));

            // The 999 lookup shows that an unmatched size gives null rather than throwing.
            var tray = products.GetProductCableTray("LP", "N", 3000, 100, 200);
            Assert.Same(products.GetMaterial("N"), tray.ProductMaterial);
            Assert.True(tray.Weight > 0);
            Assert.Null(products.GetProductCableTray("LP", "N", 3000, 100, 999));
        }

        [Fact]
        public void CableTrayTypes_AreCreatedOnceAndParsed()
        {
            var context = NewContext();
            var type = context.Products.GetProductCableTrayType("LP");
            var material = context.Products.GetMaterial("M");

            // Creating a type also makes it the context's selection; its name carries class, type
            // code, length and material code, then a further suffix.
            var created = context.Logic.CreateCableTrayType(type, material, 2, 3000);
            Assert.Same(created, context.SelectedCableTrayType);
            Assert.StartsWith($"ZALLATRA_2_{type.Code}_3000_{material.Code}_", created.Name);

            // Repeating the call with identical arguments after clearing the selection returns the
            // existing proxy and reselects it instead of adding a second type.
            context.SelectedCableTrayType = null;
            Assert.Same(created, context.Logic.CreateCableTrayType(type, material, 2, 3000));
            Assert.Same(created, context.SelectedCableTrayType);
            Assert.Single(context.CableTrayTypes);

            // GetCableTrayTypeModel turns the proxy into a model string and GetCableTrayType
            // parses it back with the given id and name; the tuple compares every parsed field at
            // once.
            var parsed = context.Logic.GetCableTrayType(7, "T", ContextLogic.GetCableTrayTypeModel(created));
            Assert.Equal((7L, "LP", "M", 2, 3000), (parsed.Id, parsed.ProductCableTrayType.Id, parsed.Material.Id, parsed.Class, parsed.Length));

            // An unparsable model falls back to class 4, length 0 and no product type instead of
            // throwing.
            var malformed = context.Logic.GetCableTrayType(8, "X", "x_?");
            Assert.Equal((4, 0), (malformed.Class, malformed.Length));
            Assert.Null(malformed.ProductCableTrayType);
        }

        [Fact]
        public void Families_AreReadAndQueried()
        {
            // Six files but five families are expected; the name ending in ".0001" is the one left
            // out, since every other name is matched below.
            var context = NewContext(
                "ZALLATRA_01_Короб_КТ_Тройник",
                "ZALLATRA_01_Короб_КТ_Тройник.0001",
                "ZALLATRA_01_Лоток_50-100_СО_Тройник",
                "ZALLATRA_02_Assembly_01_Ceiling-Floor_STD_1S_4Level",
                "ZALLATRA_02_Assembly_06_Ceiling_STD_1S_4Level",
                "ZALLATRA_02_Assembly_14_Floor_STD_1S_4Level");
            Assert.Equal(5, context.Families.Count);

            // Two proxies differing only in tray type get different tee families, and no cross
            // family exists among these files.
            var kp = new CableTrayTypeProxy(context.Products.GetProductCableTrayType("KP"), context.Products.GetMaterial("M"), 4, 3000);
            var lp = new CableTrayTypeProxy(context.Products.GetProductCableTrayType("LP"), context.Products.GetMaterial("M"), 4, 3000);
            Assert.Equal("ZALLATRA_01_Короб_КТ_Тройник", Assert.Single(context.Logic.GetTeeFamilies(kp)).Name);
            Assert.Equal("ZALLATRA_01_Лоток_50-100_СО_Тройник", Assert.Single(context.Logic.GetTeeFamilies(lp)).Name);
            Assert.Empty(context.Logic.GetCrossFamilies(kp));

            // The combined Ceiling-Floor file matches only CeilingFloor, not Ceiling or Floor,
            // while All returns all three.
            var ceiling = Assert.Single(context.Logic.GetMountingFamilies(MountingMode.Ceiling));
            Assert.Equal("ZALLATRA_02_Assembly_06_Ceiling_STD_1S_4Level", ceiling.Name);
            Assert.NotNull(ceiling.Image);
            Assert.Contains("_Floor_", Assert.Single(context.Logic.GetMountingFamilies(MountingMode.Floor)).Name);
            Assert.Contains("Ceiling-Floor", Assert.Single(context.Logic.GetMountingFamilies(MountingMode.CeilingFloor)).Name);
            Assert.Equal(3, context.Logic.GetMountingFamilies(MountingMode.All).Length);
        }

        [Fact]
        public void Quantities_AreRegroupedAndCounted()
        {
            var tray = new ProductItem { PartNr = "CT1" };
            // The two CableTray entries hold distinct but equal ProductItem instances and merge
            // into one group keyed by levels 1 and 2; level 1 sums 1000 and 1800.
            var quantities = ProductQuantity.Regroup(new[]
            {
                new ProductQuantity(ProductType.CableTray, tray, 3000, 1, 1000, 1800),
                new ProductQuantity(ProductType.CableTray, new ProductItem { PartNr = "CT1" }, 3000, 2, 3000),
                new ProductQuantity(ProductType.Fitting, new ProductItem { PartNr = "F1" }, 1, 1, 5)
            });

            Assert.Equal(2, quantities.Length);
            var trays = quantities.Single(x => Equals(x.Product, tray));
            Assert.Equal(new long[] { 1, 2 }, trays.LevelProductQuantities.Keys.OrderBy(x => x));
            trays.LevelProductQuantities[1].Reserve = 10;

            // 2800 mm rounds up to one whole tray, 3080 with the reserve to two.
            Assert.Equal(3000, trays.GetQuantity(false, new long[] { 1 }));
            Assert.Equal(6000, trays.GetQuantity(true, new long[] { 1 }));
            // A null level list means every level: level 2 adds its 3000 mm as one more tray, 6000
            // + 3000 = 9000.
            Assert.Equal(9000, trays.GetQuantity(true, null));
            // The fitting comes back as its given count of 5.
            Assert.Equal(5, quantities.Single(x => x.Product.PartNr == "F1").GetQuantity(true, null));
        }

        [Theory]
        [InlineData(true, 2)]
        [InlineData(false, 1)]
        public void Export_WritesCheckedItemsBySheets(bool isSplitBySheets, int sheets)
        {
            var context = NewContext();
            // The split setting is changed on the context before Export, and the sheet count shows
            // the exporter follows it.
            context.Logic.UpdateIsSplitBySheets(isSplitBySheets);
            // This unchecked item is passed to Export but must not appear among the part numbers
            // read back.
            var hidden = new ProductQuantity(ProductType.Fitting, new ProductItem { PartNr = "F1" }, 1, 2, 5) { IsChecked = false };
            var items = new[]
            {
                new ProductQuantity(ProductType.CableTray, new ProductItem { PartNr = "CT1", Weight = 2 }, 3000, 1, 2500),
                new ProductQuantity(ProductType.Fitting, new ProductItem { PartNr = "F2" }, 1, 2, 4),
                hidden
            };
            var file = Path.Combine(_root, "Quantities.xlsx");

            // Levels are passed as 2 then 1, yet split sheets come out as Level 1 then Level 2.
            context.Logic.ExportToExcel.Export(items, new[] { new LevelProxy(2, "Level 2", 3000), new LevelProxy(1, "Level 1", 0) }, file);

            using var stream = File.OpenRead(file);
            var workbook = new XSSFWorkbook(stream);
            Assert.Equal(sheets, workbook.NumberOfSheets);
            if (isSplitBySheets)
                Assert.Equal(new[] { "Level 1", "Level 2" }, new[] { workbook.GetSheetAt(0).SheetName, workbook.GetSheetAt(1).SheetName });
            // Row 0 holds the localized headers; data rows start at 1, with the part number in
            // column 3.
            var sheet = workbook.GetSheetAt(0);
            Assert.Equal(UILocalization.Quantity_Header_Position, sheet.GetRow(0).GetCell(0).StringCellValue);
            Assert.Equal(UILocalization.Quantity_Header_Notes, sheet.GetRow(0).GetCell(8).StringCellValue);
            // Part numbers are gathered across all sheets in sheet order, skipping empty cells, so
            // CT1 then F2 holds for one sheet and for two.
            var partNumbers = Enumerable.Range(0, workbook.NumberOfSheets).Select(workbook.GetSheetAt)
                .SelectMany(x => Enumerable.Range(1, x.LastRowNum).Select(x.GetRow))
                .Select(x => x.GetCell(3)?.StringCellValue).Where(x => !string.IsNullOrEmpty(x)).ToArray();
            Assert.Equal(new[] { "CT1", "F2" }, partNumbers);
        }
    }
}
