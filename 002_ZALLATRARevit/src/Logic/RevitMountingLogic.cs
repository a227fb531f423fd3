/*
 * Places mounting (support) family instances on Revit cable trays and removes them again.
 * PlaceMountingInModel runs on RevitTask, reloads settings, finds the family type, caches the
 * trays per level and the pre-selected trays, and then hands off to a placement routine chosen by
 * Placement, MountingMode and MoveToHost. Each routine gets trays, walls and points from a
 * selection or from picks. CreateMountingInstance then places, orients and parameterises each
 * support and records its id in the tray's service data. Wall and ceiling modes afterwards shift
 * trays and supports. The two tray caches live only for one PlaceMountingInModel run, while
 * DeleteMounts uses the recorded ids to find the supports it removes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Electrical;
using Autodesk.Revit.DB.ExtensibleStorage;
using Autodesk.Revit.DB.Structure;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;
using ZALLATRA.Logic.Application;
using ZALLATRA.Logic.Resources;
using ZALLATRA.Logic.Utils;
using ZALLATRA.Revit.Async;
using ZALLATRA.Revit.Documents;
using ZALLATRA.Revit.Logic.RevitVersions;
using ZALLATRA.Revit.Resources;
using ZALLATRA.Revit.Utils;
using Kivikko.Json;
using CeilingElevationCalculation = ZALLATRA.Logic.Model.CeilingElevationCalculation;
using LevelUtils = ZALLATRA.Revit.Utils.LevelUtils;
using Line3D = ZALLATRA.Logic.Model.Geometry.Line3D;
using MountingMode = ZALLATRA.Logic.Model.MountingMode;
using Placement = ZALLATRA.Logic.Model.Placement;

namespace ZALLATRA.Revit.Logic
{
    public partial class RevitMountingLogic
    {
        /// <summary>
        /// Sign threshold used by the orientation tests in SetOrientation and by the direction
        /// match in MoveToWall.
        /// </summary>
        private const double Tolerance = 0.000001;
        /// <summary>
        /// 150 mm in Revit internal units: the least gap kept between a support point and the
        /// ceiling above it, used by both SetParameters and MoveToCeiling.
        /// </summary>
        private readonly double _minDistance = UnitConverter.MillimetersToInternal(150);

        private readonly AppSettings _appSettings;
        private readonly RevitContext _revitContext;

        /// <summary>
        /// Trays grouped by reference level id, filled only when IsAutoSetLevels is on and
        /// otherwise empty. GetStackCableTrays and CreateMountingInstanceArray dereference it with
        /// the null-forgiving operator, so they must run inside a PlaceMountingInModel run, before
        /// the finally block resets it.
        /// </summary>
        private Dictionary<ElementId, CableTray[]>? _allCableTrays;
        /// <summary>
        /// Pre-selected trays keyed by id. InstallArray drains it line by line, and
        /// CreateMountingInstanceArray removes stack trays from it so that they do not get their
        /// own supports later in the same run.
        /// </summary>
        private Dictionary<ElementId, CableTray>? _selectedCableTrays;
        private FamilySymbol? _familySymbol;
        private MountingMode _mountingMode;
        /// <summary>
        /// Floors above the current point, built lazily by CalculateCeilingHeight and reset at the
        /// start of every run.
        /// </summary>
        private FloorProxy[]? _floors;

        private Document Document => _revitContext.Document;
        private UIDocument UIDocument => _revitContext.UIDocument;

        public RevitMountingLogic(AppSettings appSettings, RevitContext revitContext)
        {
            _appSettings = appSettings;
            _revitContext = revitContext;
        }

        /// <summary>
        /// Returns at once; all the work runs inside RevitTask.RunAsync. When no family type
        /// matches the settings, nothing is placed.
        /// </summary>
        public void PlaceMountingInModel(string familyName)
        {
            RevitTask.RunAsync(() =>
            {
                // Settings are reloaded so that the run uses the values last saved by the UI.
                _appSettings.Load();

                _familySymbol = GetFamilySymbol(familyName);
                _mountingMode = _appSettings.MountingMode;
                // Dropping the floor cache makes the ceiling lookups of this run rebuild it from
                // the current model.
                _floors = null;

                if (_familySymbol == null)
                {
                    return;
                }

                // With auto levels off, the dictionary stays empty, so every stack lookup finds no
                // trays. Invalid trays and trays without a reference level are left out, so a
                // lookup keyed by an invalid level id also finds nothing.
                _allCableTrays = _appSettings.IsAutoSetLevels
                    ? Document.GetElementsOfClass<CableTray>()
                        .Where(x => x is { IsValidObject: true, ReferenceLevel: not null })
                        .GroupBy(x => x.ReferenceLevel.Id)
                        .ToDictionary(x => x.Key, x => x.ToArray())
                    : new Dictionary<ElementId, CableTray[]>();
                // The current UI selection reduced to cable trays; InstallArray uses it instead of
                // asking for picks when it is not empty.
                _selectedCableTrays = CoreCableTrayUtils.GetSelectedCableTrays(UIDocument)
                    .ToDictionary(x => x.Id, x => x);

                // The finally block clears both tray caches even when a placement routine throws.
                try
                {
                    // The wall variants must be tested before the plain Array and Single
                    // cases, because those patterns also match settings with MoveToHost.
                    if (_appSettings is
                        {
                            Placement: Placement.Array,
                            MountingMode: MountingMode.Wall or MountingMode.WallFlatwise,
                            MoveToHost: true,
                        })
                    {
                        InstallWallArray();
                    }
                    else if (_appSettings is
                             {
                                 Placement: Placement.Array,
                             })
                    {
                        InstallArray();
                    }
                    else if (_appSettings is
                             {
                                 Placement: Placement.Single,
                                 MountingMode: MountingMode.Wall or MountingMode.WallFlatwise,
                                 MoveToHost: true,
                             })
                    {
                        InstallWallSingle();
                    }
                    else if (_appSettings is
                             {
                                 Placement: Placement.Single,
                             })
                    {
                        InstallSingle();
                    }
                    else
                    {
                        // Reached when Placement is neither Array nor Single: Revit's own
                        // interactive placement takes over. No parameters or service data are
                        // written in that case.
                        NewFamilyInstance();
                    }
                }
                finally
                {
                    _allCableTrays = null;
                    _selectedCableTrays = null;
                }
            });
        }

        /// <summary>
        /// Returns the first type of the named family whose name contains the class value as text
        /// and one of the material codes, or null when none matches. For the materials "L", "M" and
        /// "N", both the Cyrillic and the Latin form of the letter are accepted. Any other material
        /// string is matched as it is.
        /// </summary>
        private FamilySymbol? GetFamilySymbol(string familyName)
        {
            var family = Document.GetFamilyByName(familyName);
            var materialCodes = _appSettings.Material switch
            {
                "L" => new[] { "Л", "L" },
                "M" => new[] { "М", "M" },
                "N" => new[] { "Н", "N" },
                _ => new[] { _appSettings.Material },
            };

            return family
                .GetFamilySymbols()
                .FirstOrDefault(x => x.Name.Contains(_appSettings.Class.ToString()) &&
                                     materialCodes.Any(m => x.Name.Contains(m)));
        }

        /// <summary>
        /// The type must be active before Revit's placement tool can use it, so activation gets its
        /// own transaction first. Placement itself is then left to the user in Revit's UI.
        /// </summary>
        private void NewFamilyInstance()
        {
            if (!_familySymbol!.IsActive)
            {
                Document.Transaction(_ => { _familySymbol.Activate(); }, TransactionNames.ActivateFamilySymbol);
            }

            _revitContext.UIApplication.ActiveUIDocument.PostRequestForElementTypePlacement(_familySymbol);
        }

        /// <summary>
        /// Settings are loaded once here rather than for each pick. With a pre-selection, every
        /// line in it gets its own evenly spaced array. Without one, the user picks trays one by
        /// one and each pick expands to the tray's whole line.
        /// </summary>
        private void InstallArray()
        {
            _appSettings.Load();

            if (_selectedCableTrays!.Any())
            {
                while (_selectedCableTrays.Any())
                {
                    // The first remaining selected tray seeds a line, and all trays connected in
                    // that line are handled together.
                    var cableTraysInLine = CoreCableTrayUtils
                        .GetElementsInLine(_selectedCableTrays.Values.ElementAt(0))
                        .OfType<CableTray>()
                        .ToArray();
                    // Removing the line's trays from the selection keeps the next pass from
                    // starting on the same line again.
                    cableTraysInLine.ForEach(x => _selectedCableTrays.Remove(x.Id));
                    CreateMountingInstanceArray(cableTraysInLine);
                }

                return;
            }

            RevitPickUtils.While(() =>
            {
                var commandDescription = UILocalization.Command_InstallingArrayOfElements;
                var reference = UIDocument.Selection.PickObject(
                    ObjectType.Element,
                    new SelectionFilter<CableTray>(),
                    string.Join(" ",
                        commandDescription,
                        UILocalization.Instruction_SelectCableTray,
                        UILocalization.Instruction_EscToExit));
                var cableTray = CoreCableTrayUtils.GetCableTray(Document.GetElement(reference));
                CreateMountingInstanceArray(cableTray);
            });
        }

        /// <summary>
        /// Each pick places one support at the picked point. The callback reloads settings first,
        /// so changes made between picks take effect.
        /// </summary>
        private void InstallSingle()
        {
            RevitPickUtils.While(() =>
            {
                _appSettings.Load();

                var commandDescription = UILocalization.Command_InstallingSingleElement;
                var reference = UIDocument.Selection.PickObject(
                    ObjectType.PointOnElement,
                    new SelectionFilter<CableTray>(),
                    string.Join(" ",
                        commandDescription,
                        UILocalization.Instruction_PickPointOnCableTray,
                        UILocalization.Instruction_EscToExit));
                var cableTray = CoreCableTrayUtils.GetCableTray(Document.GetElement(reference))!;
                // The picked point lies on the tray's surface; projecting it onto the location
                // curve puts the support on the tray axis.
                var point = GetPointOnCableTrayCurve(cableTray, reference.GlobalPoint);
                var stackCableTrays = GetStackCableTrays(cableTray, point);
                CreateMountingInstance(cableTray, point, null, stackCableTrays);
            });
        }

        /// <summary>
        /// The user may pick either the tray or the wall first, and the other element is then asked
        /// for. A wall inside a linked model comes with the transform that MoveToWall uses to bring
        /// its axis into host coordinates.
        /// </summary>
        private void InstallWallArray()
        {
            RevitPickUtils.While(() =>
            {
                _appSettings.Load();

                var commandDescription = UILocalization.Command_InstallingArrayOfElements;
                var reference = UIDocument.Selection.PickObject(
                    ObjectType.Element,
                    new SelectionFilter<CableTray, Wall, RevitLinkInstance>(),
                    string.Join(" ",
                        commandDescription,
                        UILocalization.Instruction_SelectCableTrayOrWall,
                        UILocalization.Instruction_EscToExit));
                CableTray? cableTray = null;
                Wall? wall = null;
                Transform? transform = null;

                switch (Document.GetElement(reference))
                {
                    case CableTray x:
                        cableTray = x;
                        PickWall(commandDescription, out wall, out transform);
                        break;
                    // A picked family instance stands for the tray stored in its service data;
                    // that tray may be null.
                    case FamilyInstance familyInstance:
                        cableTray = CoreCableTrayUtils.GetCableTrayFromServiceData(familyInstance);
                        PickWall(commandDescription, out wall, out transform);
                        break;
                    case Wall x:
                        wall = x;
                        PickCableTray(commandDescription, out cableTray);
                        break;
                    case RevitLinkInstance revitLinkInstance:
                        // When no wall is picked in the link, no tray is asked for and the checks
                        // below end the pass.
                        if (PickWallInRevitLink(commandDescription, revitLinkInstance, out wall, out transform))
                        {
                            PickCableTray(commandDescription, out cableTray);
                        }

                        break;
                }

                // A pass that ends without both a wall and a tray places nothing, and picking goes
                // on.
                if (wall == null || cableTray == null)
                {
                    return;
                }

                CreateMountingInstanceArray(cableTray, wall, transform);
            });
        }

        /// <summary>
        /// The single-support counterpart of InstallWallArray. Here the tray pick also fixes the
        /// point, projected onto the tray axis, and the new support together with its tray and
        /// stack trays is then moved to the wall.
        /// </summary>
        private void InstallWallSingle()
        {
            RevitPickUtils.While(() =>
            {
                _appSettings.Load();

                var commandDescription = UILocalization.Command_InstallingSingleElement;
                // With MoveToHost off, only trays can be picked; with it on, walls and link
                // instances can be picked too.
                var selectionFilter = !_appSettings.MoveToHost
                    ? new SelectionFilter<CableTray>() as ISelectionFilter
                    : new SelectionFilter<CableTray, Wall, RevitLinkInstance>();
                var reference = UIDocument.Selection.PickObject(
                    ObjectType.PointOnElement,
                    selectionFilter,
                    string.Join(" ",
                        commandDescription,
                        UILocalization.Instruction_PickPointOnCableTrayOrWall,
                        UILocalization.Instruction_EscToExit));
                CableTray? cableTray = null;
                Wall? wall = null;
                XYZ? point = null;
                Transform? transform = null;

                switch (Document.GetElement(reference))
                {
                    case CableTray x when !_appSettings.MoveToHost:
                        cableTray = x;
                        point = GetPointOnCableTrayCurve(cableTray, reference.GlobalPoint);
                        break;
                    case FamilyInstance instance when !_appSettings.MoveToHost:
                        cableTray = CoreCableTrayUtils.GetCableTrayFromServiceData(instance);
                        point = cableTray != null
                            ? GetPointOnCableTrayCurve(cableTray, reference.GlobalPoint)
                            : null;
                        break;
                    case CableTray x when _appSettings.MoveToHost:
                        cableTray = x;
                        point = GetPointOnCableTrayCurve(cableTray, reference.GlobalPoint);
                        PickWall(commandDescription, out wall, out transform);
                        break;
                    case FamilyInstance instance when _appSettings.MoveToHost:
                        cableTray = CoreCableTrayUtils.GetCableTrayFromServiceData(instance);
                        point = cableTray != null
                            ? GetPointOnCableTrayCurve(cableTray, reference.GlobalPoint)
                            : null;
                        PickWall(commandDescription, out wall, out transform);
                        break;
                    case Wall x when _appSettings.MoveToHost:
                        wall = x;
                        PickCableTray(commandDescription, out cableTray, out point);
                        break;
                    case RevitLinkInstance revitLinkInstance when _appSettings.MoveToHost:
                        if (PickWallInRevitLink(commandDescription, revitLinkInstance, out wall, out transform))
                        {
                            PickCableTray(commandDescription, out cableTray, out point);
                        }

                        break;
                }

                // A support is placed only when a wall, a tray and a point were all obtained.
                if (wall == null || cableTray == null || point == null)
                {
                    return;
                }

                // Stack trays are found before the support is created, because they decide its
                // console count and the trays that MoveToWall shifts along with it.
                var stackCableTrays = GetStackCableTrays(cableTray, point);
                var familyInstance = CreateMountingInstance(cableTray, point, wall, stackCableTrays);
                MoveToWall([familyInstance], [cableTray], stackCableTrays, wall, transform);
            });
        }

        /// <summary>
        /// Returns the trays on the same reference level that lie lower than the given tray, are
        /// stacked with it, and cover the given point. Without auto levels, or when the level has
        /// no cached trays, the candidate list is empty before the point filter runs.
        /// </summary>
        private CableTray[] GetStackCableTrays(CableTray cableTray, XYZ point)
        {
            var cableTrays = _appSettings.IsAutoSetLevels &&
                             _allCableTrays!.TryGetValue(cableTray.ReferenceLevel?.Id ?? ElementId.InvalidElementId!,
                                 out var levelCableTrays)
                ? levelCableTrays.Where(x => x.LevelOffset < cableTray.LevelOffset && x.IsInStack(cableTray))
                    .Select(x => new CableTrayPoints(x))
                    .ToArray()
                : Array.Empty<CableTrayPoints>();

            return CoreCableTrayUtils.GetCableTraysByPoint(cableTrays, point);
        }

        /// <summary>
        /// Element pick used when only the tray matters. It returns the tray resolved from the
        /// picked element, which may be null.
        /// </summary>
        private void PickCableTray(string commandDescription, out CableTray? cableTray)
        {
            var reference = UIDocument.Selection.PickObject(
                ObjectType.Element,
                new SelectionFilter<CableTray>(),
                string.Join(" ",
                    commandDescription,
                    UILocalization.Instruction_SelectCableTray,
                    UILocalization.Instruction_EscToExit));
            cableTray = CoreCableTrayUtils.GetCableTray(Document.GetElement(reference));
        }

        /// <summary>
        /// Point pick. The tray is resolved from the picked element, and the point is the
        /// projection of the pick onto the tray axis, or null when no tray was resolved.
        /// </summary>
        private void PickCableTray(string commandDescription, out CableTray? cableTray, out XYZ? point)
        {
            var reference = UIDocument.Selection.PickObject(
                ObjectType.PointOnElement,
                new SelectionFilter<CableTray>(),
                string.Join(" ",
                    commandDescription,
                    UILocalization.Instruction_PickPointOnCableTray,
                    UILocalization.Instruction_EscToExit));
            cableTray = CoreCableTrayUtils.GetCableTray(Document.GetElement(reference))!;
            point = cableTray != null ? GetPointOnCableTrayCurve(cableTray, reference.GlobalPoint) : null;
        }

        /// <summary>
        /// The transform comes back from RevitPickUtils.Pick and is passed on to MoveToWall
        /// unchanged.
        /// </summary>
        private void PickWall(string commandDescription, out Wall? wall, out Transform? transform)
        {
            RevitPickUtils.Pick<Wall>(
                UIDocument,
                string.Join(" ",
                    commandDescription,
                    UILocalization.Instruction_SelectWall,
                    UILocalization.Instruction_EscToExit),
                out wall,
                out transform);
        }

        /// <summary>
        /// The return value tells callers whether a wall was picked in the link, and so whether to
        /// go on and ask for a tray.
        /// </summary>
        private bool PickWallInRevitLink(
            string commandDescription,
            RevitLinkInstance revitLinkInstance,
            out Wall? wall,
            out Transform? transform)
        {
            return RevitPickUtils.PickInRevitLink<Wall>(
                UIDocument,
                string.Join(" ",
                    commandDescription,
                    UILocalization.Instruction_SelectWall_InLinkedModel,
                    UILocalization.Instruction_EscToExit),
                revitLinkInstance,
                out wall,
                out transform);
        }

        /// <summary>
        /// Expands a single tray to all trays in its line before placing. A null tray places
        /// nothing.
        /// </summary>
        private IReadOnlyCollection<FamilyInstance> CreateMountingInstanceArray(
            CableTray? cableTray,
            Wall? wall = null,
            Transform? transform = null)
        {
            if (cableTray == null)
            {
                return Array.Empty<FamilyInstance>();
            }

            var cableTraysInLine = CoreCableTrayUtils.GetElementsInLine(cableTray).OfType<CableTray>().ToArray();
            return CreateMountingInstanceArray(cableTraysInLine, wall, transform);
        }

        /// <summary>
        /// Places evenly spaced supports along a line of trays. The method checks that the line is
        /// parallel to the wall and finds the lower stack trays. It then spans the line's ends,
        /// trimmed to the wall when there is one, and spaces the points by the interval. Inside one
        /// transaction group it deletes the previous supports, creates the new ones, and moves
        /// everything to the wall or ceiling. The returned array can hold nulls where no line tray
        /// covered a point.
        /// </summary>
        private IReadOnlyCollection<FamilyInstance> CreateMountingInstanceArray(
            IReadOnlyCollection<CableTray> cableTraysInLine,
            Wall? wall = null,
            Transform? transform = null)
        {
            if (cableTraysInLine.IsEmpty())
            {
                return Array.Empty<FamilyInstance>();
            }

            // The first tray stands for the whole line for the wall parallel check, the reference
            // level and the level offset that stack trays are compared against.
            var anyCableTray = cableTraysInLine.First();

            if (!anyCableTray.IsParallel(wall, transform))
            {
                TaskDialog.Show("ZALLATRA", UILocalization.Message_CableTrayAndWallNotParallel);
                return Array.Empty<FamilyInstance>();
            }

            var referenceLevelId = anyCableTray.ReferenceLevel?.Id ?? ElementId.InvalidElementId;

            // Получаем все кабельные лотки на том же уровне, находящиеся в стеке под лотками линии.
            var stackCableTrays = _appSettings.IsAutoSetLevels &&
                                  _allCableTrays!.TryGetValue(referenceLevelId, out var levelCableTrays)
                ? levelCableTrays.Where(x => x.LevelOffset < anyCableTray.LevelOffset &&
                               cableTraysInLine.Any(l => l.Id != x.Id && l.IsInStack(x)))
                    .Select(x => new CableTrayPoints(x))
                    .ToArray()
                : Array.Empty<CableTrayPoints>();

            // Исключаем лотки стека из выбранных, чтобы не устанавливать на них крепления повторно.
            stackCableTrays.ForEach(x => _selectedCableTrays!.Remove(x.CableTray.Id));

            // Вытягиваем точки из кабельных лотков.
            var cableTrays = cableTraysInLine.Select(x => new CableTrayPoints(x)).ToArray();
            // The end trays are the first and last trays of the line, or the single tray; their
            // endpoints bound the span that supports are spread over.
            CableTrayPoints[] endCableTrays;

            if (cableTrays.Length == 1)
            {
                endCableTrays = [cableTrays.First()];
            }
            else
            {
                endCableTrays =
                [
                    cableTrays.First(),
                    cableTrays.Last(),
                ];
            }

            var (point1, point2) = GetPoints();
            var distance = point1.DistanceTo(point2);
            // Unit vector from the first span point to the second.
            var direction = (point2 - point1).Divide(distance);
            var interval = _appSettings.Interval;
            // 100 mm is kept clear at each end of the span.
            var wallCollarThickness = UnitConverter.MillimetersToInternal(100);
            // Number of supports that fit with the 100 mm margins, never fewer than one. Example:
            // a 6000 mm span with a 1000 mm interval gives (6000 - 200 + 1000) / 1000 = 6.8, so 6
            // supports.
            var placementCount =
                Math.Max(1, (int)((distance - 2 * wallCollarThickness + interval) / interval));

            // Centres the run on the span. Continuing the example, (6000 - 1000 * 5) / 2 = 500, so
            // the supports stand at 500, 1500 and so on up to 5500 mm. A single support lands at
            // the midpoint.
            var offset = (distance - interval * (placementCount - 1)) / 2;
            var points = new List<XYZ>
            {
                point1.Add(direction.Multiply(offset)),
            };

            for (var i = 0; i < placementCount - 1; i++)
            {
                var point = points.Last().Add(direction.Multiply(interval));
                points.Add(point);
            }

            // A slot stays null when CreateMountingInstance gets no tray for its point, which is
            // why later steps filter with OfType.
            var familyInstances = new FamilyInstance[points.Count];
            Document.TransactionGroup(_ =>
            {
                // Удаляем ранее установленные крепления.
                Document.Transaction(_ => cableTraysInLine.ForEach(cableTray =>
                {
                    var serviceData = CoreCableTrayUtils.GetServiceData(cableTray);

                    // Without a wall, every recorded support of the tray is deleted. With a wall,
                    // only supports whose service data names this wall as host are deleted, so
                    // that supports hosted on other walls stay. Ids that do not match are mapped
                    // to 0 and filtered out.
                    if (wall == null)
                    {
                        DeleteMountFamilyInstances(cableTraysInLine, serviceData.MountIds);
                        serviceData.MountIds.Clear();
                    }
                    else
                    {
                        var wallId = RevitVersionResolver.GetValue(wall.Id);
                        var wallMountIds = serviceData.MountIds
                            .Select(id => Document.GetElement(id) is { } element &&
                                          CoreCableTrayUtils.GetServiceData(element)?.HostId == wallId
                                ? id
                                : 0)
                            .Where(id => id > 0)
                            .ToArray();
                        DeleteMountFamilyInstances(cableTraysInLine, wallMountIds);

                        foreach (var mountId in wallMountIds)
                        {
                            serviceData.MountIds.Remove(mountId);
                        }
                    }

                    // The trimmed service data is written back as JSON; trays without the shared
                    // parameter are skipped by the null-conditional call.
                    cableTray.get_Parameter(AppConstants.SharedParameters.ZALLATRA_ServiceData)
                        ?.Set(JsonUtils.ToJson(serviceData, true));
                }));

                // Создаём крепление для каждой точки.
                var stackCableTraysToMove = new Dictionary<ElementId, CableTray>();

                for (var i = 0; i < points.Count; i++)
                {
                    var point = points[i];
                    // The line tray whose extent holds this point becomes the host tray for the
                    // support's parameters and service data.
                    var cableTray = CoreCableTrayUtils.GetCableTrayByPoint(cableTrays, point);
                    var stackCableTraysInPoint = CoreCableTrayUtils.GetCableTraysByPoint(stackCableTrays, point);
                    familyInstances[i] = CreateMountingInstance(cableTray, point, wall, stackCableTraysInPoint);

                    stackCableTraysInPoint.ForEach(x =>
                        stackCableTraysToMove.TryAdd(x.Id, x));
                }

                if (wall != null && _appSettings.MoveToHost)
                {
                    MoveToWall(familyInstances.OfType<FamilyInstance>().ToArray(), cableTraysInLine, stackCableTraysToMove.Values.ToArray(), wall,
                        transform);
                }

                // Only Ceiling mode with MoveToHost lifts the line; CeilingFloor supports stay
                // where they were placed.
                if (_mountingMode == MountingMode.Ceiling && _appSettings.MoveToHost)
                {
                    MoveToCeiling(familyInstances, cableTraysInLine);
                }
            }, TransactionNames.CreateElements);
            return familyInstances;

            (XYZ, XYZ) GetPoints()
            {
                var orderedPoints = endCableTrays
                    .SelectMany(x => new[] { x.EndPoint1, x.EndPoint2 })
                    .OrderBy(x => x.X.RoundTo(6))
                    .ThenBy(x => x.Y.RoundTo(6))
                    .ThenBy(x => x.Z.RoundTo(6))
                    .ToArray();

                var point1 = orderedPoints.First();
                var point2 = orderedPoints.Last();

                // Корректируем длину лотка с учётом положения концов стены.
                if (wall?.Location is not LocationCurve wallLocationCurve)
                {
                    return (point1, point2);
                }

                // Wall trimming is done in plan, so both ends are dropped to Z = 0.
                var point10 = FlattenZ(point1);
                var point20 = FlattenZ(point2);

                // A line whose ends share one plan position, such as a vertical run, has no plan
                // direction, so its span is not trimmed.
                if (point10.IsAlmostEqualTo(point20))
                {
                    return (point1, point2);
                }

                // The first line is the tray in 3D and the second its plan image; wall ends are
                // projected onto the plan line and then lifted back to tray height.
                var cableTrayLine = Line.CreateUnbound(point1, point2 - point1);
                var cableTrayLine0 = Line.CreateUnbound(point10, point20 - point10);
                // Plan length of the span, used below to tell whether a projected wall end lies
                // outside the tray.
                var cableTrayEstimatedLength = point10.EstimatedDistanceTo(point20);

                // Each span end is replaced by the matching wall end, so supports are spread only
                // where the wall runs beside the tray. The span may come back in reverse order,
                // which only flips the placing direction.
                return (GetPoint(0), GetPoint(1));

                XYZ GetPoint(int wallEndPointIndex)
                {
                    // Проецируем конец стены на линию лотка.
                    var point = FlattenZ(wallLocationCurve.Curve.GetEndPoint(wallEndPointIndex));
                    // Plan foot of the wall end on the tray line.
                    var point0 = cableTrayLine0.Project(point).XYZPoint;

                    var wallEstimatedDistance1 = point0.EstimatedDistanceTo(point10);
                    var wallEstimatedDistance2 = point0.EstimatedDistanceTo(point20);

                    // A foot that is farther from either tray end than the whole tray length lies
                    // beyond the tray, so that wall end is clamped to a tray end. Example: a tray
                    // from 0 to 10 m and a wall from -2 to 6 m. The foot of the -2 end is 12 m
                    // from the far tray end, so it is clamped, and the 6 m end is kept, which
                    // gives a span of 0 to 6 m.
                    if (wallEstimatedDistance1 > cableTrayEstimatedLength ||
                        wallEstimatedDistance2 > cableTrayEstimatedLength)
                    {
                        return GetOppositePoint();
                    }

                    // Projecting onto the 3D tray line and then onto a vertical through the plan
                    // foot keeps the foot's X and Y and takes Z from the tray line.
                    var cableTrayPoint = cableTrayLine.Project(point0).XYZPoint;
                    var verticalLine = Line.CreateUnbound(point0, XYZ.BasisZ);
                    return verticalLine.Project(cableTrayPoint).XYZPoint;

                    // Clamps to the tray end on this wall end's side. That side is found by
                    // comparing the distance of this foot from the first tray end with the
                    // distance of the opposite wall end's foot; in the example above, 2 < 6 gives
                    // the first end.
                    XYZ GetOppositePoint()
                    {
                        var oppositePoint = FlattenZ(wallLocationCurve.Curve.GetEndPoint((wallEndPointIndex + 1) % 2));
                        var wallEstimatedDistance = cableTrayLine0.Project(oppositePoint).XYZPoint.EstimatedDistanceTo(point10);

                        return wallEstimatedDistance1 < wallEstimatedDistance
                            ? point1
                            : point2;
                    }
                }
            }
        }

        /// <summary>
        /// Returns null without touching the model when the tray is null. Otherwise the creation is
        /// committed in one transaction, and the position, orientation and parameters are adjusted
        /// in a second one, both inside a group named CreateElement. The created instance is
        /// returned.
        /// </summary>
        private FamilyInstance? CreateMountingInstance(
            CableTray? cableTray,
            XYZ point,
            Element? host,
            CableTray[] stackCableTrays)
        {
            if (cableTray == null)
            {
                return null;
            }

            return Document.TransactionGroup(_ =>
            {
                FamilyInstance? mountingInstance = null;

                // Добавляем крепление.
                Document.Transaction(_ =>
                {
                    if (!_familySymbol!.IsActive)
                    {
                        _familySymbol.Activate();
                    }

                    mountingInstance = Document.Create.NewFamilyInstance(point, _familySymbol, StructuralType.NonStructural);
                }, applyWarnings: true);

                // Подправляем крепление.
                return Document.Transaction(_ =>
                {
                    CorrectPosition(mountingInstance!, point);
                    SetOrientation(mountingInstance!, cableTray);
                    SetParameters(mountingInstance!, cableTray, host, stackCableTrays);
                    return mountingInstance;
                }, applyWarnings: true);
            }, TransactionNames.CreateElement);
        }

        /// <summary>
        /// Moves the instance by the gap between its location point and the requested point, so
        /// afterwards the location point equals the requested point.
        /// </summary>
        private static void CorrectPosition(FamilyInstance familyInstance, XYZ point)
        {
            var location = (LocationPoint)familyInstance.Location;
            var locationPoint = location.Point;
            familyInstance.Location.Move(point - locationPoint);
        }

        /// <summary>
        /// Turns the support to match the tray through a chain of rotations about axes through its
        /// location point. The first rotation removes the tilt of the tray's normal from vertical,
        /// and the rest follow the tray's plan heading or slope. Trays or supports without a curve
        /// or point location are left as they are. The tray curve is cast to Line, so a non-line
        /// curve throws.
        /// </summary>
        private void SetOrientation(FamilyInstance familyInstance, CableTray cableTray)
        {
            if (cableTray.Location is not LocationCurve cableTrayLocationCurve)
            {
                return;
            }

            if (familyInstance.Location is not LocationPoint mountingLocation)
            {
                return;
            }

            var cableTrayCurve = cableTrayLocationCurve.Curve;
            var cableTrayPoint1 = cableTrayCurve.GetEndPoint(0);
            var cableTrayPoint2 = cableTrayCurve.GetEndPoint(1);

            // The tray direction is taken pointing upwards along the tray. For a level tray the
            // reversed curve direction is used.
            var direction = cableTrayPoint1.Z < cableTrayPoint2.Z
                ? ((Line)cableTrayCurve).Direction
                : -((Line)cableTrayCurve).Direction;
            var mountingPoint = mountingLocation.Point;
            var normal = cableTray.CurveNormal;
            // Angle between the tray's normal and vertical; rotating by its negative about Y
            // undoes that tilt.
            var normalAngle1 = normal.AngleTo(XYZ.BasisZ);
            var rotationAxisY = Line.CreateBound(mountingPoint, mountingPoint + XYZ.BasisY);
            var rotationAxisZ = Line.CreateBound(mountingPoint, mountingPoint + XYZ.BasisZ);

            // Flatwise wall mounting turns the support onto its side, so the turns differ from
            // those of the other modes.
            if (_mountingMode == MountingMode.WallFlatwise)
            {
                if (cableTray.InVerticalPlane())
                {
                    // Обратный поворот вокруг оси Y.
                    familyInstance.Location.Rotate(rotationAxisY, -normalAngle1);

                    // Heading of the normal measured from -Y plus a half turn. The sign and the
                    // extra half turn below depend on which quadrant the normal points into.
                    var angleY = normal.AngleTo(-XYZ.BasisY) + Math.PI;
                    if (normal.Y > -Tolerance)
                    {
                        angleY *= -1;
                    }

                    if (normal.X < -Tolerance && normal.Y < -Tolerance ||
                        normal.X > Tolerance && normal.Y > Tolerance)
                    {
                        angleY *= -1;
                    }
                    else if (normal.IsAlmostEqualTo(XYZ.BasisX))
                    {
                        angleY -= Math.PI;
                    }

                    familyInstance.Location.Rotate(rotationAxisZ, angleY);

                    var normalAxis = Line.CreateBound(mountingPoint, mountingPoint.Add(cableTray.CurveNormal));
                    var normalAngle2 = Math.PI / 2 + direction.AngleTo(XYZ.BasisZ);
                    // Sign of the vertical component of direction × normal. It picks the turning
                    // sense for the slope rotation, and values within Tolerance of zero count as
                    // positive.
                    var signIndicator = direction.X * normal.Y - direction.Y * normal.X < -Tolerance ? -1 : 1;
                    familyInstance.Location.Rotate(normalAxis, signIndicator * normalAngle2);
                }
                else
                {
                    // Level tray laid flatwise: tip the support about X by a quarter turn less the
                    // normal's tilt, then turn it about Z to the tray heading measured against -Y.
                    var rotationAxisX = Line.CreateBound(mountingPoint, mountingPoint + XYZ.BasisX);
                    var normalAngle2 = Math.PI / 2 - normal.AngleTo(XYZ.BasisZ);
                    familyInstance.Location.Rotate(rotationAxisX, normalAngle2);
                    var normalAngle3 = -direction.AngleOnPlaneTo(-XYZ.BasisY, XYZ.BasisZ);
                    familyInstance.Location.Rotate(rotationAxisZ, normalAngle3);
                }
            }
            else
            {
                familyInstance.Location.Rotate(rotationAxisY, -normalAngle1);

                // For a tray rising in a vertical plane, first turn the support about Z to face
                // the normal's plan direction, measured from -X with the sign flipped when the
                // normal points towards +Y.
                if (cableTray.InVerticalPlane())
                {
                    var normalAngle2 = normal.AngleTo(-XYZ.BasisX);
                    if (normal.Y > Tolerance)
                    {
                        normalAngle2 *= -1;
                    }

                    familyInstance.Location.Rotate(rotationAxisZ, normalAngle2);

                    // Доворот.
                    if (Math.Abs(direction.Z - 1) < Tolerance)
                    {
                        return;
                    }

                    var signIndicator = direction.X * normal.Y - direction.Y * normal.X < -Tolerance ? -1 : 1;
                    var normalAxis = Line.CreateBound(mountingPoint, mountingPoint.Add(cableTray.CurveNormal));
                    // Tilts about the normal by the tray's angle from vertical, with the same sign
                    // rule as the flatwise branch.
                    var normalAngle3 = direction.AngleTo(XYZ.BasisZ);
                    familyInstance.Location.Rotate(normalAxis, signIndicator * normalAngle3);
                }
                else
                {
                    // Level tray: turn about Z by the negative of the plan angle from the tray
                    // direction to +X.
                    var normalAngle2 = direction.AngleOnPlaneTo(XYZ.BasisX, XYZ.BasisZ);
                    familyInstance.Location.Rotate(rotationAxisZ, -normalAngle2);
                }
            }
        }

        /// <summary>
        /// Copies tray sizes, ceiling data, console count and per-level stack data onto the
        /// support, then records the support in the tray's service data. Values go through
        /// SetParameterValue, so parameters the family lacks are skipped. A support without a
        /// location point is left untouched.
        /// </summary>
        private void SetParameters(FamilyInstance familyInstance, CableTray cableTray, Element? host,
            CableTray[] stackCableTrays)
        {
            if (familyInstance.Location is not LocationPoint mountingLocation || mountingLocation.Point is not { } point)
            {
                return;
            }

            // Keeps one stack tray per elevation and orders them from highest to lowest, so index
            // 0 is the tray right under the main one. Example: offsets 2700, 2400 and 2700 become
            // 2700 and 2400.
            stackCableTrays = stackCableTrays.Distinct(new CableTrayElevationComparer()).OrderByDescending(x => x.LevelOffset).ToArray();

            var familyName = familyInstance.Symbol.FamilyName.ToLower();
            // Families named as multi-level take the widest of the main and stack trays as their
            // width; other families take the main tray's width.
            var isNlevel = !string.IsNullOrWhiteSpace(familyName) && (familyName.Contains("nlevel") || familyName.Contains("nуровней"));
            var width = isNlevel
                ? new[] { cableTray.Width }.Concat(stackCableTrays.Select(x => x.Width)).Max()
                : cableTray.Width;

            SetParameterValue(familyInstance, "Высота лотка", cableTray.Height);
            SetParameterValue(familyInstance, "Ширина лотка", width);
            SetParameterValue(familyInstance, "Тип лотка", (int)cableTray.GetShapeType());

            // Задаём высоту потолка и смещение первой консоли.

            var cableTrayOffsetParameter = cableTray.get_Parameter(BuiltInParameter.RBS_OFFSET_PARAM);

            if (_appSettings.MountingMode is MountingMode.Ceiling or MountingMode.CeilingFloor)
            {
                // The ceiling is either found from the floors above the point or taken from the
                // fixed setting.
                var ceilingElevation =
                    _appSettings is
                        {
                            MountingMode: MountingMode.Ceiling or MountingMode.CeilingFloor,
                            CeilingElevationCalculation: CeilingElevationCalculation.Calculate,
                        }
                        ? CalculateCeilingHeight(point)
                        : _appSettings.CeilingElevation;

                // The first-console offset is written from the ceiling value before the clamp
                // below changes it.
                SetParameterValue(familyInstance, "Смещение 1-й консоли", ceilingElevation - cableTrayOffsetParameter.AsDouble());

                // The ceiling is kept at least 150 mm above the support. Example: a support at
                // 2900 mm under a 3000 mm ceiling records a ceiling height of 3050 mm.
                if (ceilingElevation < point.Z + _minDistance)
                {
                    ceilingElevation = point.Z + _minDistance;
                }

                SetParameterValue(familyInstance, "Высота потолка", ceilingElevation);
            }

            // With auto levels, the count is the main tray plus its distinct stack elevations, so
            // two stack trays give 3. The flags below then switch on consoles 2 and 3 and leave
            // console 4 off, and counts above 4 reach only the count parameter.
            var levelCount = _appSettings.IsAutoSetLevels
                ? 1 + stackCableTrays.Length
                : _appSettings.LevelsCount;

            SetParameterValue(familyInstance, "Количество консолей", levelCount);
            SetParameterValue(familyInstance, "2- Консоль", levelCount > 1 ? 1 : 0);
            SetParameterValue(familyInstance, "3- Консоль", levelCount > 2 ? 1 : 0);
            SetParameterValue(familyInstance, "4- Консоль", levelCount > 3 ? 1 : 0);

            // A single-level support gets fixed pitches and overwrites the first-console offset
            // set above, including for ceiling and ceiling-floor supports.
            if (levelCount == 1)
            {
                SetParameterValue(familyInstance, "Шаг креплений", UnitConverter.MillimetersToInternal(200));
                SetParameterValue(familyInstance, "Шаг консолей", UnitConverter.MillimetersToInternal(100));
                SetParameterValue(familyInstance, "Смещение 1-й консоли", UnitConverter.MillimetersToInternal(150));
            }
            else if (_appSettings.IsAutoSetLevels && stackCableTrays.Length != 0)
            {
                SetParameterValue(familyInstance, "Шаг консолей",
                    Math.Abs(cableTray.LevelOffset - stackCableTrays[0].LevelOffset));

                for (var level = 2; level <= Math.Min(levelCount, 4); level++)
                {
                    var item = stackCableTrays[level - 2];
                    SetParameterValue(familyInstance, $"{level}- Смещение",
                        Math.Abs(cableTray.LevelOffset - item.LevelOffset));
                    SetParameterValue(familyInstance, $"{level}- Высота лотка",
                        Math.Abs(item.Height));
                    SetParameterValue(familyInstance, $"{level}- Ширина лотка",
                        Math.Abs(item.Width));
                    SetParameterValue(familyInstance, $"{level}- Тип лотка",
                        (int)item.GetShapeType());
                }
            }

            // Floor supports store their own height as the first-console offset from the floor.
            if (_appSettings.MountingMode == MountingMode.Floor)
            {
                // The absolute Z of the support point is written without any level offset.
                var parameter = GetParameter(familyInstance, "Смещение 1-й консоли от пола");
                parameter?.Set(point.Z);
            }

            // Записываем данные.

            CoreCableTrayUtils.AddMountToServiceData(cableTray, familyInstance,
                host != null ? RevitVersionResolver.GetValue(host.Id) : 0);
        }

        /// <summary>Установка параметров крепления в семействе.</summary>
        /// <param name="familyInstance">Отображение семейства крепления в модели.</param>
        /// <param name="parameterName">Имя параметра крепления.</param>
        /// <param name="value">Значение в системе единиц.</param>
        private static void SetParameterValue(FamilyInstance familyInstance, string parameterName, double value)
        {
            var parameter = GetParameter(familyInstance, parameterName);

            // Missing or read-only parameters are skipped without error, so a family that lacks
            // one still receives the rest.
            if (parameter is { IsReadOnly: false })
            {
                parameter.Set(value);
            }
        }

        /// <summary>Установка параметров крепления в семействе.</summary>
        /// <param name="familyInstance">Отображение семейства крепления в модели.</param>
        /// <param name="parameterName">Имя параметра крепления.</param>
        /// <param name="value">Значение в системе единиц.</param>
        private static void SetParameterValue(FamilyInstance familyInstance, string parameterName, int value)
        {
            var parameter = GetParameter(familyInstance, parameterName);

            // Same skip rule as the double overload, for integer-valued parameters such as flags,
            // counts and shape types.
            if (parameter is { IsReadOnly: false })
            {
                parameter.Set(value);
            }
        }

        /// <summary>Получение параметра у крепления.</summary>
        /// <returns>Параметр.</returns>
        private static Parameter? GetParameter(FamilyInstance familyInstance, string parameterName)
        {
            // Lookup order is the exact name, then the "ZALLATRA_" prefix, then the "1- " prefix.
            // First-level values such as "Высота лотка" can therefore land on "1- Высота лотка".
            var parameter = familyInstance.LookupParameter(parameterName ?? "");

            if (parameter != null)
            {
                return parameter;
            }

            var prefixedParameter = familyInstance.LookupParameter("ZALLATRA_" + parameterName);

            if (prefixedParameter != null)
            {
                return prefixedParameter;
            }

            var firstLevelParameter = familyInstance.LookupParameter("1- " + parameterName);

            if (firstLevelParameter != null)
            {
                return firstLevelParameter;
            }

            // Null when none of the three names exists on the instance.
            return null;
        }

        /// <summary>
        /// Shifts a tray line, its stack lines and their supports at right angles towards the wall
        /// in one transaction. The tray edges then end up a set offset from the wall face, and
        /// supports that point at the wall are turned round. The transform, when given, maps the
        /// wall axis from a linked model into host coordinates.
        /// </summary>
        private void MoveToWall(
            FamilyInstance[] familyInstances,
            IReadOnlyCollection<CableTray> cableTraysInLine,
            IReadOnlyCollection<CableTray> cableTraysInStack,
            Wall wall,
            Transform? transform = null)
        {
            Document.Transaction(_ =>
            {
                // 1. Берём один лоток из линии.
                var cableTray = cableTraysInLine.FirstOrDefault();

                // 2. Берём ось стены.
                var wallLine = ((LocationCurve)wall.Location).Curve;

                var wallPoint1 = transform?.OfPoint(wallLine.GetEndPoint(0)) ?? wallLine.GetEndPoint(0);
                var wallPoint2 = transform?.OfPoint(wallLine.GetEndPoint(1)) ?? wallLine.GetEndPoint(1);

                // 3. Вычисляем /wallIntersectionXyz/, /distance/.
                if (cableTray?.GetCurve() is not { } cableTrayCurve)
                {
                    return;
                }

                var cableTrayPoint1 = cableTrayCurve.GetEndPoint(0);
                var wallAxisLine = Line.CreateUnbound(wallPoint1, wallPoint2 - wallPoint1);
                // The tray start is moved to the wall's Z, so the projection onto the wall axis
                // measures only the horizontal gap.
                var cableTrayXyz = new XYZ(cableTrayPoint1.X, cableTrayPoint1.Y, wallPoint1.Z);
                var projection = wallAxisLine.Project(cableTrayXyz);
                // Unit vector from the tray axis towards the wall axis.
                var wallIntersectionXyz = (projection.XYZPoint - cableTrayXyz).Normalize();
                // Gap from the tray axis to the wall face. Example: an axis 500 mm from the wall
                // centreline with a 200 mm wall gives 400 mm.
                var distance = projection.Distance - wall.Width / 2;

                // 3.1. Ищем минимальный /offset/, определяем /offset/.
                var offset = familyInstances.Min(GetFamilyInstanceOffset);

                // 3.2. Вычисляем задействованную ширину.
                var cableTrayWidth = _appSettings.MountingMode == MountingMode.WallFlatwise
                    ? cableTray.Height
                    : cableTray.Width;

                if (offset < 0)
                {
                    // Example: a 300 mm tray gives 150 + 20 = 170 mm, which leaves the tray's
                    // wall-side edge 20 mm from the face.
                    offset = cableTrayWidth / 2 + UnitConverter.MillimetersToInternal(20);
                }

                // 4. Обрабатываем лотки в стеке.

                var cableTraysInStackDictionary = cableTraysInStack.ToDictionary(x => x.Id);

                // Each pass takes a whole stack line and removes its trays from the dictionary, so
                // every stack line is moved once.
                while (cableTraysInStackDictionary.Any())
                {
                    var stackCableTray1 = cableTraysInStackDictionary.Values.ElementAt(0);
                    var stackCableTraysInLine = CoreCableTrayUtils
                        .GetElementsInLine(stackCableTray1)
                        .ToArray();
                    stackCableTraysInLine.ForEach(x => cableTraysInStackDictionary.Remove(x.Id));

                    if (stackCableTray1.GetCurve() is not { } stackCableTrayCurve)
                    {
                        return;
                    }

                    var stackCableTrayPoint1 = stackCableTrayCurve.GetEndPoint(0);
                    var stackWallAxisLine = Line.CreateUnbound(wallPoint1, wallPoint2 - wallPoint1);
                    var stackCableTrayXyz = new XYZ(stackCableTrayPoint1.X, stackCableTrayPoint1.Y, wallPoint1.Z);
                    var stackCableTrayProjection = stackWallAxisLine.Project(stackCableTrayXyz);
                    var stackCableTrayWallIntersectionXyz = (stackCableTrayProjection.XYZPoint - stackCableTrayXyz)
                        .Normalize();
                    var stackCableTrayDistance = stackCableTrayProjection.Distance - wall.Width / 2;

                    // Корректируем центр каждого лотка в зависимости от его ширины.
                    ElementTransformUtils.MoveElements(
                        Document,
                        stackCableTraysInLine
                            .Select(x => x.Id)
                            .ToList(),
                        stackCableTrayWallIntersectionXyz.Multiply(stackCableTrayDistance - offset +
                                                                   (cableTray.Width - stackCableTray1.Width) / 2));
                }

                // 5. Сдвигаем лотки линии.
                ElementTransformUtils.MoveElements(
                    Document,
                    cableTraysInLine
                        .Select(x => x.Id)
                        .ToList(),
                    wallIntersectionXyz.Multiply(distance - offset));

                // 6. Корректируем центр каждого крепления в зависимости от ширины лотка.
                var familyInstance = familyInstances[0];
                // Multi-level supports may be wider than the main tray, because SetParameters gave
                // them the widest stack width.
                var isNlevel = !string.IsNullOrWhiteSpace(familyInstance.Symbol.FamilyName)
                               && (familyInstance.Symbol.FamilyName.ToLower().Contains("nlevel") ||
                                   familyInstance.Symbol.FamilyName.ToLower().Contains("nуровней"));

                foreach (var instance in familyInstances)
                {
                    var currentWidth = !isNlevel
                        ? cableTray.Width
                        : GetParameter(instance, "Ширина лотка")?.AsDouble() ?? cableTray.Width;

                    // A support wider than the tray is moved less by half the width difference, so
                    // its wall-side edge also sits at the tray's edge. Example: a 400 mm support
                    // on a 300 mm tray is moved 50 mm less.
                    ElementTransformUtils.MoveElement(Document, instance.Id,
                        wallIntersectionXyz.Multiply(distance - offset -
                                                     (currentWidth - cableTray.Width) / 2));
                }

                // 7. Разворачиваем крепления, если они направлены к стене.
                var familyInstanceTransform = familyInstance.GetTotalTransform();

                // Only the first support's axes are checked. When its local Y points towards the
                // wall, every support is turned half a turn about that support's Z axis through
                // its own location.
                if (familyInstanceTransform.BasisY.IsAlmostEqualTo(wallIntersectionXyz, Tolerance))
                {
                    familyInstances.ForEach(x =>
                    {
                        var location = (LocationPoint)x.Location;
                        var locationPoint = location.Point;
                        var axis = Line.CreateBound(locationPoint, locationPoint.Add(familyInstanceTransform.BasisZ));
                        x.Location.Rotate(axis, Math.PI);
                    });
                }
            });
        }

        private void MoveToCeiling(
            IReadOnlyCollection<FamilyInstance> familyInstances,
            IReadOnlyCollection<CableTray> cableTrays)
        {
            Document.Transaction(_ =>
            {
                // The line and its supports move up together until the highest support stands
                // _minDistance under the lowest ceiling over the supports, the least gap SetParameters
                // keeps; the supports' ceiling and console values are then set for the new height.
                var supports = familyInstances.OfType<FamilyInstance>().ToArray();
                var points = supports.Select(x => ((LocationPoint)x.Location).Point).ToArray();

                if (points.Length == 0)
                {
                    return;
                }

                // The lowest ceiling over all the supports decides the move. Example: supports at
                // 2800 and 2900 mm under ceilings at 3500 and 3400 mm move by 3400 - 150 - 2900 =
                // 350 mm; a negative result moves them down.
                var ceilingElevation = points.Min(x =>
                    _appSettings.CeilingElevationCalculation == CeilingElevationCalculation.Calculate
                        ? CalculateCeilingHeight(x)
                        : _appSettings.CeilingElevation);
                ElementTransformUtils.MoveElements(Document,
                    cableTrays.Select(x => x.Id).Concat(supports.Select(x => x.Id)).ToList(),
                    XYZ.BasisZ.Multiply(ceilingElevation - _minDistance - points.Max(x => x.Z)));
                // Each support is given new parameters for its new height, using the tray recorded
                // in its service data and the stack trays found at its new point.
                supports.ForEach(x =>
                {
                    var cableTray = CoreCableTrayUtils.GetCableTrayFromServiceData(x);
                    SetParameters(x, cableTray, null, GetStackCableTrays(cableTray, ((LocationPoint)x.Location).Point));
                });
            });
        }

        private View? GetView(out bool isTempView)
        {
            isTempView = false;

            // Возвращаем текущий вид, если это план этажа.
            if (Document.ActiveView.ViewType == ViewType.FloorPlan)
            {
                return Document.ActiveView;
            }

            // Берём первый вид плана.
            var viewPlan = Document.GetElementsOfClass<ViewPlan>()?.FirstOrDefault();

            if (viewPlan != null)
            {
                return viewPlan;
            }

            // Создаём временный вид плана.
            var viewFamilyType = Document.GetElementsOfClass<ViewFamilyType>()
                .FirstOrDefault(x => x.ViewFamily == ViewFamily.FloorPlan);
            var level = LevelUtils.GetActiveLevel(Document, 0);

            if (viewFamilyType == null || level == null)
            {
                return null;
            }

            isTempView = true;
            return ViewPlan.Create(Document, viewFamilyType.Id, level.Id);
        }

        /// <summary>
        /// Returns the bottom elevation of the lowest floor above the point whose bottom edges
        /// enclose the point in plan, and otherwise the fixed ceiling setting. The floor list is
        /// built on the first call of a run from host floors and loaded linked floors. Only floors
        /// above the Z of that first point are kept, sorted from the lowest bottom upwards, and
        /// later calls reuse the list.
        /// </summary>
        private double CalculateCeilingHeight(XYZ point)
        {
            _floors ??= Document.GetElementsOfClass<RevitLinkInstance>().SelectMany(revitLinkInstance =>
                {
                    // Links whose documents are not loaded contribute no floors.
                    if (revitLinkInstance.GetLinkDocument() is not { } document)
                    {
                        return Array.Empty<FloorProxy>();
                    }

                    return document.GetElementsOfClass<Floor>()
                        .Select(floor => new FloorProxy(floor, revitLinkInstance.GetTotalTransform()))
                        .Where(x => x.BottomElevation > point.Z);
                })
                .Concat(Document.GetElementsOfClass<Floor>()
                    .Select(x => new FloorProxy(x))
                    .Where(x => x.BottomElevation > point.Z))
                .OrderBy(x => x.BottomElevation)
                .ToArray();

            var floor = _floors.FirstOrDefault(x => point.IsInsideEdgeLoop(x.Segments));
            return floor?.BottomElevation ?? _appSettings.CeilingElevation;
        }

        /// <summary>
        /// Curve.Project returns the nearest point on the bound curve, so picks beyond an end snap
        /// to that end. The input point comes back unchanged when there is no tray or no location
        /// curve.
        /// </summary>
        private static XYZ GetPointOnCableTrayCurve(CableTray? cableTray, XYZ point)
        {
            if (cableTray?.Location is not LocationCurve cableTrayLocationCurve)
            {
                return point;
            }

            return cableTrayLocationCurve.Curve.Project(point).XYZPoint;
        }

        /// <summary>
        /// Drops a point to Z = 0 for plan-only comparisons.
        /// </summary>
        internal static XYZ FlattenZ(XYZ point)
        {
            return new XYZ(point.X, point.Y, 0);
        }

        /// <summary>
        /// Holds a floor's bottom elevation and its bottom-face edges as segments in host
        /// coordinates, which is what CalculateCeilingHeight tests points against.
        /// </summary>
        private class FloorProxy
        {
            public FloorProxy(Floor floor, Transform transform)
            {
                Floor = floor;
                // For a linked floor, only the link's vertical shift is added to the elevation,
                // while the edge segments go through the full link transform.
                BottomElevation =
                    transform.Origin.Z + floor.get_Parameter(BuiltInParameter.STRUCTURAL_ELEVATION_AT_BOTTOM).AsDouble();
                Segments = GetBottomEdges(floor)
                    .SelectMany(x => x.GetSegments(transform))
                    .ToArray();
            }

            public FloorProxy(Floor floor)
            {
                Floor = floor;
                BottomElevation = floor.get_Parameter(BuiltInParameter.STRUCTURAL_ELEVATION_AT_BOTTOM).AsDouble();
                Segments = GetBottomEdges(floor)
                    .SelectMany(x => x.GetSegments())
                    .ToArray();
            }

            public Floor Floor { get; set; }

            public double BottomElevation { get; set; }

            public Line3D[] Segments { get; set; }

            /// <summary>
            /// Collects edges from every planar face whose normal points straight down, including
            /// inner loops such as openings, using default geometry options.
            /// </summary>
            private static IEnumerable<Edge> GetBottomEdges(Floor floor)
            {
                return floor
                    .get_Geometry(new Options())
                    .OfType<Solid>()
                    .SelectMany(solid => solid.Faces.OfType<PlanarFace>().Where(x => x.FaceNormal.IsAlmostEqualTo(-XYZ.BasisZ)))
                    .SelectMany(planarFace => planarFace.EdgeLoops.OfType<EdgeArray>())
                    .SelectMany(edgeArray => edgeArray.OfType<Edge>())
                    .ToArray();
            }
        }

        /// <summary>
        /// Treats two trays as equal when they have the same runtime type and level offsets within
        /// 1e-9, so Distinct keeps one stack tray per elevation. The hash uses the level offset
        /// alone.
        /// </summary>
        private class CableTrayElevationComparer : IEqualityComparer<CableTray>
        {
            public bool Equals(CableTray x, CableTray y)
            {
                if (ReferenceEquals(x, y))
                {
                    return true;
                }

                if (x is null)
                {
                    return false;
                }

                if (y is null)
                {
                    return false;
                }

                return x.GetType() == y.GetType() && Math.Abs(x.LevelOffset - y.LevelOffset) < 1e-9;
            }

            public int GetHashCode(CableTray obj)
            {
                return obj.LevelOffset.GetHashCode();
            }
        }

        /// <summary>
        /// Runs on RevitTask. A pre-selection is cleared in one go; otherwise every pick clears the
        /// mounts of the picked tray's whole line.
        /// </summary>
        public void DeleteMounts()
        {
            RevitTask.RunAsync(() =>
            {
                var selectedCableTrays = CoreCableTrayUtils.GetSelectedCableTrays(UIDocument);

                if (selectedCableTrays.Any())
                {
                    DeleteMounts(selectedCableTrays);
                    return;
                }

                RevitPickUtils.While(() =>
                {
                    var commandDescription = UILocalization.Command_DeletingMountingElements;
                    var reference = UIDocument.Selection.PickObject(
                        ObjectType.Element,
                        new SelectionFilter<CableTray>(),
                        string.Join(" ",
                            commandDescription,
                            UILocalization.Instruction_SelectCableTray,
                            UILocalization.Instruction_EscToExit));
                    var cableTrays = CoreCableTrayUtils
                        .GetElementsInLine(CoreCableTrayUtils.GetCableTray(Document.GetElement(reference))!)
                        .OfType<CableTray>()
                        .ToArray();
                    DeleteMounts(cableTrays);
                });
            });
        }

        /// <summary>
        /// Deletes the recorded supports of the given trays in one transaction, then empties each
        /// tray's mount list and writes it back as JSON, even when nothing was deleted. The
        /// returned flag is true when any support was removed.
        /// </summary>
        private void DeleteMounts(IReadOnlyCollection<CableTray> cableTrays)
        {
            Document.Transaction(_ =>
            {
                var success = false;

                foreach (var x in cableTrays)
                {
                    var serviceData = CoreCableTrayUtils.GetServiceData(x);
                    success |= DeleteMountFamilyInstances(cableTrays, serviceData.MountIds);
                    serviceData.MountIds.Clear();

                    x.get_Parameter(AppConstants.SharedParameters.ZALLATRA_ServiceData)
                        ?.Set(JsonUtils.ToJson(serviceData, true));
                }

                return success;
            });
        }

        /// <summary>
        /// Deletes only ids that resolve to a family instance whose service data names one of the
        /// given trays. Stale ids, and supports recorded on one tray but belonging to a tray
        /// outside the set, are skipped. Returns true when at least one element was deleted.
        /// </summary>
        private bool DeleteMountFamilyInstances(
            IEnumerable<CableTray> cableTrays,
            IEnumerable<long> ids)
        {
            var success = false;

            // Tray ids are turned into the numeric form used in service data, so they can be
            // compared with the recorded CableTrayId.
            var cableTrayIds = cableTrays
                .Select(x => RevitVersionResolver.GetValue(x.Id))
                .ToArray();

            foreach (var id in ids)
            {
                if (Document.GetElementAs<FamilyInstance>(id) is { } x &&
                    CoreCableTrayUtils.GetServiceData(x) is { } serviceData &&
                    cableTrayIds.Contains(serviceData.CableTrayId))
                {
                    Document.Delete(x.Id);
                    success = true;
                }
            }

            return success;
        }
    }
}
