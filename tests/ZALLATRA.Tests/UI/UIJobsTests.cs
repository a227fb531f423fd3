/*
 * Drives the UI jobs' view models and their context logic over design contexts whose folders live
 * under a per-test temp root. Each test builds a context on fresh AppPaths, makes changes through
 * the view model or the logic, and checks what the view model shows or what AppSettings reads back
 * from disk. Dispose removes the root afterwards. The tests run apart from the parallel ones
 * because every context sets the shared UI culture.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using Xunit;
using ZALLATRA.Logic.Application;
using ZALLATRA.Logic.Model;
using ZALLATRA.Logic.Model.Design;
using ZALLATRA.Logic.Utils;
using ZALLATRA.UI.ViewModels;

namespace ZALLATRA.Tests.UI
{
    /// <summary>
    /// Every Context sets UILocalization's culture, so these tests run apart from the parallel ones.
    /// </summary>
    [CollectionDefinition(nameof(UICultureCollection), DisableParallelization = true)]
    public class UICultureCollection
    {
    }

    /// <summary>
    /// The UI jobs through their view models over design contexts in temp folders.
    /// </summary>
    [Collection(nameof(UICultureCollection))]
    public class UIJobsTests : IDisposable
    {
        /// <summary>
        /// The root is a 32-hex-digit Guid folder under the temp path, so each test instance gets
        /// its own tree.
        /// </summary>
        private readonly string _root = Path.Combine(Path.GetTempPath(), "ZALLATRA.Tests", Guid.NewGuid().ToString("N"));

        /// <summary>
        /// xUnit calls Dispose after each test; the recursive delete removes everything the
        /// contexts wrote.
        /// </summary>
        public void Dispose()
        {
            if (Directory.Exists(_root))
                Directory.Delete(_root, true);
        }

        private AppPaths NewPaths()
        {
            // Creating the nested families path also creates the AddIn folder; the Data folder is
            // not created here.
            Directory.CreateDirectory(Path.Combine(_root, "AddIn", "Families", "ru", "2019"));
            return new AppPaths(Path.Combine(_root, "Data"), Path.Combine(_root, "AddIn"));
        }

        private Context NewContext() => new Context.CableTrays(NewPaths(), new Products(), new DesignRevitLogic());

        /// <summary>
        /// MountingSystemViewModel holds an Action&lt;Window&gt;, so Mono (no WPF) cannot load it: this
        /// makes the ContextLogic calls its field subscriptions make, with the same conversions.
        /// </summary>
        [Fact]
        public void MountingSystem_FieldEditsAreSaved()
        {
            var context = NewContext();
            var lengthDisplayUnit = context.Settings.LengthDisplayUnit;

            context.Logic.UpdateClass(2);
            // The Cyrillic "Н" given here is read back below as the Latin "N".
            context.Logic.UpdateMaterial("Н");
            context.Logic.UpdatePlacement(Placement.Single);
            // FirstDouble takes 1500 from the text, which is then converted from the context's
            // length unit; with the default millimetres this gives the internal value of 1500 mm
            // checked below.
            context.Logic.UpdateInterval(UnitConverter.ConvertToInternalUnits("1500 мм".FirstDouble(0), lengthDisplayUnit));
            context.Logic.UpdateMoveToHost(false);

            // A new AppSettings over the same paths reads what was written to disk, so the
            // assertions check what was stored rather than in-memory state.
            var saved = new AppSettings(context.AppPaths);
            Assert.Equal(2, saved.Class);
            Assert.Equal("N", saved.Material);
            Assert.Equal(Placement.Single, saved.Placement);
            Assert.Equal(UnitConverter.MillimetersToInternal(1500), saved.Interval, 9);
            Assert.False(saved.MoveToHost);
        }

        [Fact]
        public void CreateCableTray_TypeChoiceUpdatesTheTypeAndSizes()
        {
            var context = NewContext();
            var material = context.Products.GetMaterial("M");
            // Two types of the same material, class and length; the view model opens on the KP
            // type, not the LP-60 one made first.
            var ladder = context.Logic.CreateCableTrayType(context.Products.GetProductCableTrayType("LP-60"), material, 4, 3000);
            var channel = context.Logic.CreateCableTrayType(context.Products.GetProductCableTrayType("KP"), material, 4, 3000);

            var viewModel = new CreateCableTrayViewModel(context);
            Assert.Same(channel, viewModel.SelectedCableTrayType);

            viewModel.SelectedCableTrayType = ladder;

            Assert.Same(ladder, context.SelectedCableTrayType);
            // The expected list holds the ladder products' distinct height and width pairs at 3000
            // mm, in catalogue order.
            var expected = ladder.ProductCableTrayType.CableTrays
                .Where(x => x.Length == 3000)
                .Select(x => new CableTraySize(x.Height, x.Width))
                .Distinct();
            Assert.Equal(expected, viewModel.CableTraySizes);
            // The channel's size is kept only where the ladder has it too.
            Assert.Contains(viewModel.SelectedCableTraySize, viewModel.CableTraySizes);
            // The view model passes its size choice on to the context as well as its type choice.
            Assert.Equal(viewModel.SelectedCableTraySize, context.SelectedCableTraySize);
        }

        [Fact]
        public void Quantities_ListOnlyItemsOnCheckedLevels()
        {
            var context = new Context.Quantities(NewPaths(), new DesignRevitLogic());
            // No second argument is given.
            var viewModel = new QuantitiesViewModel(context, null);
            // The quantities load in the background; SpinUntil polls for up to 5000 ms and returns
            // false on timeout, which fails the test.
            Assert.True(SpinWait.SpinUntil(() => viewModel.ProductQuantities != null, 5000));
            Assert.Equal(new[] { "CT001", "F001", "CT002" }, viewModel.ProductQuantities.Select(x => x.Product.PartNr));

            // Unchecking level 2 refilters the list at once, with no further call.
            viewModel.Levels.Single(x => x.Level.Id == 2).IsChecked = false;

            // Only CT001 lies on level 1 too.
            Assert.Equal(new[] { "CT001" }, viewModel.ProductQuantities.Select(x => x.Product.PartNr));
            // The checked levels keep their order, with level 2 left out.
            Assert.Equal(new long[] { 1, 3, 4 }, viewModel.CheckedLevels.Select(x => x.Id));
        }
    }
}
