/*
 * Runs the cable-tray mounting logic end to end on a fresh session. Most tests build a stacked
 * tray run with a wall and a floor, set the mounting settings through ContextLogic, then call
 * CreateMount or DeleteMounts on its Revit side. Picks are queued on the selection beforehand.
 * Results are read back from the document: support locations converted to millimetres, support
 * parameters, and the service data that links trays to supports (MountIds) and supports to trays
 * and hosts (CableTrayId, HostId). Settings has to run before CreateMount, because it loads the
 * family and fills in the material, interval, move-to-host flag, mode and family that placement
 * reads.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Electrical;
using Autodesk.Revit.UI;
using Xunit;
using ZALLATRA.Logic.Model;
using ZALLATRA.Logic.Resources;
using ZALLATRA.Logic.Utils;
using ZALLATRA.Revit.Documents;
using ZALLATRA.Revit.Logic;
using ZALLATRA.Revit.Utils;
using static ZALLATRA.Logic.Model.Context;

namespace ZALLATRA.Tests.Revit
{
    /// <summary>The mounting window's settings (ContextLogic), then CreateMount or DeleteMounts; picks are scripted.</summary>
    [Collection(nameof(RevitStartCollection))]
    public class MountingTests
    {
        /// <summary>
        /// Matched by exact Name against GetMountingFamilies; the first serves the Ceiling mode
        /// tests, the second the Wall mode tests.
        /// </summary>
        private const string CeilingFamily = "ZALLATRA_02_Assembly_06_Ceiling_STD_1S_4Level";
        private const string WallFamily = "ZALLATRA_02_Assembly_23_Wall_ST_4Level";

        /// <summary>
        /// Parameter names read by Values, in the order the expected arrays use: ceiling height,
        /// first console offset, console step and console count, then a flag and an offset for each
        /// of consoles 2 to 4.
        /// </summary>
        private static readonly string[] Ceiling =
        {
            "Высота потолка", "Смещение 1-й консоли", "Шаг консолей", "Количество консолей",
            "2- Консоль", "2- Смещение", "3- Консоль", "3- Смещение", "4- Консоль", "4- Смещение",
        };

        /// <summary>
        /// The family list depends on the mode: Wall offers the loaded family, WallFlatwise never
        /// lists it.
        /// </summary>
        [Fact]
        public async Task LoadFamily_LoadsIt_AndItsModeOffersIt()
        {
            var session = new RevitSession();
            var logic = session.Get<CableTrays>().Logic;
            var family = logic.GetMountingFamilies(MountingMode.Wall).Single(x => x.Name == WallFamily);
            // A new session starts without the wall family, so the load below is what makes the
            // later checks pass.
            Assert.False(family.IsLoaded);

            Assert.True(await logic.LoadFamily(family));

            Assert.True(family.IsLoaded);
            Assert.NotNull(session.Document.GetFamilyByName(WallFamily));
            // Logic is fetched again through the session, so the list comes from the logic after
            // loading rather than from the family object held above.
            var next = session.Get<CableTrays>().Logic;
            Assert.Contains(next.GetMountingFamilies(MountingMode.Wall), x => x.Name == WallFamily && x.IsLoaded);
            Assert.DoesNotContain(next.GetMountingFamilies(MountingMode.WallFlatwise), x => x.Name == WallFamily);
        }

        /// <summary>Selected, then picked: six supports 500 mm in from the ends; the stack and the floor fill the consoles.</summary>
        [Fact]
        public async Task Array_AlongTheSelectedRun_ReplacedOnTheNextRun()
        {
            var (session, run, _) = Model();
            // Move-to-host is off, so the run stays at 3000 mm and the consoles measure from
            // there.
            var logic = await Settings(session, MountingMode.Ceiling, CeilingFamily, false);
            // With run[1] selected, CreateMount starts from the selection instead of a pick and
            // spans both end-to-end trays, 0 to 6000 mm.
            session.UIDocument.Selection.SetElementIds(new[] { run[1].Id });
            logic.Revit.CreateMount();

            var supports = Supports(session);
            // Interval 1000 mm starting 500 mm in from the start gives 500, 1500, … 5500: six
            // supports, the last 500 mm before the 6000 mm end.
            Assert.Equal(new[] { 500d, 1500, 2500, 3500, 4500, 5500 }, supports.Select(x => Mm(Point(x).Y)));
            Assert.All(supports, x =>
            {
                // Symbol 4_Н matches the class 4 and material Н set by Settings; X 0 and Z 3000
                // put each support on the tray axis.
                Assert.Equal(("4_Н", 0d, 3000d), (x.Symbol.Name, Mm(Point(x).X), Mm(Point(x).Z)));
                Assert.True(x.HandOrientation.IsAlmostEqualTo(-XYZ.BasisY));
                // Tray height 50, width 200 and channel type come from the selected trays. Ceiling
                // height 3500 is the 3800 mm floor level less the 300 mm slab. The first console
                // offset is 3500 − 3000 = 500. Step 300 and four consoles come from the stack at
                // 3000, 2700, 2400 and 2100, so consoles 2 to 4 are on, at 300, 600 and 900.
                Assert.Equal(new[] { 50d, 200, (int)CableTrayShape.Channel, 3500, 500, 300, 4, 1, 300, 1, 600, 1, 900 },
                    Values(x, new[] { "Высота лотка", "Ширина лотка", "Тип лотка" }.Concat(Ceiling).ToArray()));
            });
            // Supports at Y 500 to 2500 lie on run[0] (0 to 3000); those at 3500 to 5500 lie on
            // run[1].
            Assert.Equal(supports.Take(3).Select(x => x.Id.Value), Mounts(run[0]));
            Assert.Equal(supports.Skip(3).Select(x => x.Id.Value), Mounts(run[1]));
            // Each support's CableTrayId names the tray whose MountIds hold it, so the link is
            // kept both ways.
            Assert.Equal(Mounts(run[0]).Select(_ => run[0].Id.Value).Concat(Mounts(run[1]).Select(_ => run[1].Id.Value)),
                supports.Select(x => x.GetServiceData().CableTrayId));

            // The selection is cleared so that the next CreateMount falls back to the queued pick
            // on run[0].
            session.UIDocument.Selection.SetElementIds(new ElementId[0]);
            Pick(session, run[0]);
            logic.Revit.CreateMount();

            var again = Supports(session);
            // Mounting the same run again replaces its supports: still six, with none of the old
            // ones kept.
            Assert.Equal((6, 0), (again.Length, again.Intersect(supports).Count()));
            Assert.Equal(again.Select(x => x.Id.Value), Mounts(run[0]).Concat(Mounts(run[1])));
        }

        /// <summary>On the axis under the picked point; levels and ceiling from settings.</summary>
        [Fact]
        public async Task Single_AtThePickedPointOnATray()
        {
            // Unlike the array test, the supports' parameters here come from the manual settings
            // rather than the stack and the floor.
            var (session, run, _) = Model();
            var logic = await Settings(session, MountingMode.Ceiling, CeilingFamily, false);
            logic.UpdatePlacement(Placement.Single);
            // Auto levels off, so the count of 2 set next is used instead of the stack.
            logic.UpdateIsAutoSetLevels(false);
            logic.UpdateLevelsCount(2);
            logic.UpdateCeilingElevationCalculation(CeilingElevationCalculation.Default);
            // A fixed ceiling height of 4200 mm replaces the floor-derived 3500.
            logic.UpdateCeilingHeight(Ft(4200));
            // The pick point is 150 mm off the axis in X and 25 mm above it; the support is
            // expected to snap onto the axis at (0, 1200, 3000).
            session.UIDocument.Selection.EnqueuePick(run[0], P(150, 1200, 3025));
            logic.Revit.CreateMount();

            var support = Supports(session).Single();
            Assert.True(Point(support).IsAlmostEqualTo(P(0, 1200, 3000)));
            // Trace: ceiling 4200, first offset 4200 − 3000 = 1200, step 100, two consoles, so
            // console 2 is on (1) and console 3 off (0).
            Assert.Equal(new[] { 4200d, 1200, 100, 2, 1, 0 }, Values(support, Ceiling.Take(5).Append("3- Консоль").ToArray()));
            Assert.Equal(new[] { support.Id.Value }, Mounts(run[0]));
        }

        /// <summary>
        /// ADSK_Size_Offset of the wall family (170 mm) sets the run's axis off the wall face (900 mm); the stack
        /// (edges in line) and the supports, turned from the wall, follow.
        /// </summary>
        [Fact]
        public async Task WallArrayAndSingle_MoveToTheWallFace_ACrossingWallIsRefused()
        {
            // The wall's centre line is at X 1000 and it is 200 mm thick, so its face toward the
            // run is at X 900.
            var (session, run, wall) = Model();
            var logic = await Settings(session, MountingMode.Wall, WallFamily);
            // The run is picked first, then the wall that hosts the array.
            Pick(session, run[0], wall);
            logic.Revit.CreateMount();

            // The axis moves to 900 − 170 = 730. The 300 mm stacked trays move to 680, so every
            // tray's wall-side edge lines up at 830.
            Assert.Equal(new[] { 730d, 730, 680, 680, 680 }, run.Select(x => Mm(x.GetCurve().GetEndPoint(0).X)));
            var supports = Supports(session);
            Assert.All(supports, x => Assert.Equal((730d, wall.Id.Value, true),
                (Mm(Point(x).X), x.GetServiceData().HostId, x.FacingOrientation.IsAlmostEqualTo(-XYZ.BasisX))));
            Assert.Equal(6, supports.Length);

            // In Single mode the wall is picked first, then the point on run[0].
            logic.UpdatePlacement(Placement.Single);
            Pick(session, wall);
            session.UIDocument.Selection.EnqueuePick(run[0], P(730, 1200, 3000));
            logic.Revit.CreateMount();

            // Except leaves only the support that this second CreateMount added.
            var single = Supports(session).Except(supports).Single();
            Assert.True(Point(single).IsAlmostEqualTo(P(730, 1200, 3000)));
            Assert.Equal(wall.Id.Value, single.GetServiceData().HostId);

            // This wall runs along X at Y 7000, perpendicular to the run, so the wall mount is
            // refused.
            Wall crossing = null;
            session.Document.Transaction(_ => crossing = Wall.Create(session.Document,
                Line.CreateBound(P(-1000, 7000, 0), P(1000, 7000, 0)), run[0].ReferenceLevel.Id, false));
            logic.UpdatePlacement(Placement.Array);
            Pick(session, run[0], crossing);
            logic.Revit.CreateMount();

            // The not-parallel message is shown and the count stays at 7: six array supports plus
            // the single one.
            Assert.Equal((UILocalization.Message_CableTrayAndWallNotParallel, 7), (TaskDialog.Shown.Last().Message, Supports(session).Length));
        }

        /// <summary>MoveToHost lifts the run and supports to 150 mm under the floor; the stack stays.</summary>
        [Fact]
        public async Task CeilingMoveToHost_LiftsTheRun()
        {
            var (session, run, _) = Model();
            var logic = await Settings(session, MountingMode.Ceiling, CeilingFamily);
            Pick(session, run[0]);
            logic.Revit.CreateMount();

            // The floor underside is at 3800 − 300 = 3500; 150 mm below that gives 3350 for the
            // two top trays. The stacked trays keep 2700, 2400 and 2100.
            Assert.Equal(new[] { 3350d, 3350, 2700, 2400, 2100 }, run.Select(x => Mm(x.GetCurve().GetEndPoint(0).Z)));
            Assert.All(Supports(session), x =>
            {
                Assert.Equal(3350d, Mm(Point(x).Z));
                // First offset 3500 − 3350 = 150. Step 3350 − 2700 = 650. Consoles 2 to 4 sit at
                // 650, 950 and 1250, the distances from 3350 down to 2700, 2400 and 2100.
                Assert.Equal(new[] { 3500d, 150, 650, 4, 1, 650, 1, 950, 1, 1250 }, Values(x, Ceiling));
            });
        }

        [Fact]
        public async Task DeleteMounts_RemovesThePickedRunsSupports()
        {
            var (session, run, _) = Model();
            var logic = await Settings(session, MountingMode.Ceiling, CeilingFamily, false);
            // Two queued picks give two arrays: six supports on run[4] and six over run[0] and
            // run[1].
            Pick(session, run[4], run[0]);
            logic.Revit.CreateMount();
            Assert.Equal(12, Supports(session).Length);

            // Picking run[1] removes the supports of its whole run, including those on run[0],
            // while run[4] keeps its own.
            Pick(session, run[1]);
            logic.Revit.DeleteMounts();

            Assert.Equal(Mounts(run[4]), Supports(session).Select(x => x.Id.Value));
            Assert.Empty(Mounts(run[0]).Concat(Mounts(run[1])));
        }

        [Fact]
        public async Task NoTypeOfTheClassAndMaterial_NothingPlaced()
        {
            var (session, run, _) = Model();
            var logic = await Settings(session, MountingMode.Ceiling, CeilingFamily);
            // Class 5 has no type in material Н, so nothing can be placed.
            logic.UpdateClass(5);
            Pick(session, run[0]);
            logic.Revit.CreateMount();

            Assert.Empty(Supports(session));
            // One pick is still queued, so CreateMount stops before it asks for a pick.
            Assert.Equal(1, session.UIDocument.Selection.PendingPicks);
        }

        /// <summary>
        /// Rounding to six decimals absorbs feet-to-millimetre conversion noise, so exact equality
        /// holds in the asserts.
        /// </summary>
        private static double Mm(double feet) => Math.Round(UnitConverter.MillimetersFromInternal(feet), 6);

        private static double Ft(double millimeters) => UnitConverter.MillimetersToInternal(millimeters);

        private static XYZ P(double x, double y, double z) => new XYZ(Ft(x), Ft(y), Ft(z));

        /// <summary>
        /// Picks are queued in argument order and consumed by later pick prompts in the same order.
        /// </summary>
        private static void Pick(RevitSession session, params Element[] elements) =>
            elements.ForEach(x => session.UIDocument.Selection.EnqueuePick(x));

        private static XYZ Point(FamilyInstance support) => ((LocationPoint)support.Location).Point;

        /// <summary>
        /// Ids are sorted so comparisons don't depend on the order MountIds stores them.
        /// </summary>
        private static long[] Mounts(CableTray cableTray) => cableTray.GetServiceData().MountIds.OrderBy(x => x).ToArray();

        /// <summary>
        /// Every family instance in the document; in these models the only ones are supports.
        /// </summary>
        private static FamilyInstance[] Supports(RevitSession s) => s.Document.GetElementsOfClass<FamilyInstance>().ToArray();

        /// <summary>Lengths in millimetres, integers as they are.</summary>
        private static double[] Values(FamilyInstance support, params string[] names) =>
            names.Select(support.LookupParameter)
                .Select(x => x.StorageType == StorageType.Double ? Mm(x.AsDouble()) : x.AsInteger())
                .ToArray();

        /// <summary>
        /// Two 200 × 50 mm trays end to end along Y at 3000 mm (0 to 6000 mm), 300 mm trays stacked under them at
        /// 2700, 2400 and 2100 mm, a 200 mm wall 1000 mm off the run, and a 300 mm floor on a level at 3800 mm.
        /// </summary>
        private static (RevitSession, CableTray[], Wall) Model()
        {
            // Every element is created inside one transaction on the active view's level, except
            // the floor, which gets its own new level.
            var session = new RevitSession();
            var document = session.Document;
            CableTray[] run = null;
            Wall wall = null;
            document.Transaction(_ =>
            {
                var typeId = document.GetDefaultElementTypeId(ElementTypeGroup.CableTrayType);
                var levelId = document.ActiveView.GenLevel.Id;
                // Each tray runs along Y on X 0 at the given height.
                CableTray Tray(double y1, double y2, double z) => CableTray.Create(document, typeId, P(0, y1, z), P(0, y2, z), levelId);
                run = new[] { Tray(0, 3000, 3000), Tray(3000, 6000, 3000), Tray(0, 6000, 2700), Tray(0, 6000, 2400), Tray(0, 6000, 2100) };
                // Only the two top trays are resized; the stacked three keep the size of the
                // default type.
                run.Take(2).ForEach(x => (x.Width, x.Height) = (Ft(200), Ft(50)));
                wall = Wall.Create(document, Line.CreateBound(P(1000, 0, 0), P(1000, 6000, 0)), levelId, false);
                // The rectangle from −2000 to 2000 in X and −1000 to 7000 in Y covers the run and
                // the wall; (i + 1) % 4 closes the loop, so i = 3 joins corner 3 back to corner 0.
                var corners = new[] { P(-2000, -1000, 0), P(2000, -1000, 0), P(2000, 7000, 0), P(-2000, 7000, 0) };
                Floor.Create(document, new[] { CurveLoop.Create(corners.Select((x, i) => (Curve)Line.CreateBound(x, corners[(i + 1) % 4])).ToList()) },
                    document.GetElementsOfClassIsElementType<FloorType>().First().Id, Level.Create(document, Ft(3800)).Id);
            });
            return (session, run, wall);
        }

        /// <summary>The window's settings: class 4 and array (the defaults), material Н (Cyrillic), 1000 mm.</summary>
        private static async Task<ContextLogic> Settings(RevitSession session, MountingMode mode, string familyName, bool moveToHost = true)
        {
            // Each call changes the same logic that the returned value, and CreateMount through
            // it, uses.
            var logic = session.Get<CableTrays>().Logic;
            var family = logic.GetMountingFamilies(mode).Single(x => x.Name == familyName);
            // The family must be loaded before it can be chosen as the mounting family.
            Assert.True(await logic.LoadFamily(family));
            logic.UpdateMaterial("Н");
            logic.UpdateInterval(Ft(1000));
            logic.UpdateMoveToHost(moveToHost);
            // The mode is set first, then the family for that mode.
            logic.UpdateMountingMode(mode);
            logic.UpdateMountingFamily(mode, family);
            return logic;
        }
    }
}
