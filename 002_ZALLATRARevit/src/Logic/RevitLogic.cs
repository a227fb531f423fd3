/*
 * Connects a shared UI `Context` to the active Revit document. It turns cable tray type proxies
 * into document types, either reusing a type by name or duplicating a template, and loads fitting
 * families from disk to assign them to those types. Tray placement works by creating and selecting
 * a short temporary tray, posting Create Similar, then deleting the temporary tray in a second
 * Revit task. Mounting, schedules and quantities go to helper logic objects that share one
 * `RevitContext`. Static identity code writes product data from each tray type's model string onto
 * changed elements. Public members read `Context` and the document.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Electrical;
using ZALLATRA.Logic;
using ZALLATRA.Logic.Application;
using ZALLATRA.Logic.Model;
using ZALLATRA.Logic.Model.RevitProxy;
using ZALLATRA.Logic.Resources;
using ZALLATRA.Logic.Utils;
using ZALLATRA.Revit.Async;
using ZALLATRA.Revit.DependencyInjection;
using ZALLATRA.Revit.Documents;
using ZALLATRA.Revit.Logic.RevitVersions;
using ZALLATRA.Revit.Resources;
using ZALLATRA.Revit.Utils;
using ZALLATRA.Revit.Utils.Updaters;
using Autodesk.Revit.UI;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;

namespace ZALLATRA.Revit.Logic;

/// <summary>
/// `Context` is null until assigned from outside, and most public members dereference it. It has to
/// be set before they are called.
/// </summary>
public class RevitLogic : IRevitLogic
{
    #region Constants

    /// <summary>
    /// This is an internal Revit length in feet. 0.010 ft is about 3.05 mm, enough for a valid tray
    /// but small enough to stay unnoticed near the origin.
    /// </summary>
    private const double TempLength = 0.010;

    #endregion

    private readonly IServiceProvider _serviceProvider;
    private readonly AppSettings _appSettings;
    private readonly RevitContext _revitContext;

    private readonly RevitCommonLogic _revitCommonLogic;
    private readonly RevitMountingLogic _revitMountingLogic;
    private readonly RevitQuantitiesLogic _revitQuantitiesLogic;
    private readonly RevitProductQuantitiesLogic _revitProductQuantitiesLogic;

    private readonly double _minDistance = UnitConverter.MillimetersToInternal(150d);

    /// <summary>
    /// All four helper logic objects get the same `RevitContext`, so they act on the same document
    /// and UI selection.
    /// </summary>
    public RevitLogic(IServiceProvider serviceProvider, AppSettings appSettings, RevitContext revitContext)
    {
        _serviceProvider = serviceProvider;
        _appSettings = appSettings;
        _revitContext = revitContext;

        _revitCommonLogic = new RevitCommonLogic(_revitContext);
        _revitMountingLogic = new RevitMountingLogic(appSettings, _revitContext);
        _revitQuantitiesLogic = new RevitQuantitiesLogic(revitContext);
        
        _revitProductQuantitiesLogic = new RevitProductQuantitiesLogic(revitContext);
    }

    /// <summary>
    /// The clone shares the services and Revit context, but its `Context` property is not copied
    /// and starts as null.
    /// </summary>
    public IRevitLogic Clone() => new RevitLogic(_serviceProvider, _appSettings, _revitContext);

    public Context Context { get; set; }
    
    /// <summary>
    /// Fire-and-forget: the task is not awaited, so the method returns before the type exists. The
    /// proxy's Id is written only when `CreateCableTrayTypePrivate` runs.
    /// </summary>
    public void CreateCableTrayType(CableTrayTypeProxy cableTrayTypeProxy)
    {
        RevitTask.RunAsync(() =>
        {
            _revitContext.Document.Transaction(_ =>
            {
                CreateCableTrayTypePrivate(cableTrayTypeProxy);
            }, TransactionNames.CreateCableTrayType);
        });
    }

    /// <summary>
    /// Posts Esc with a count of 3 so that a placement started next does not begin inside a command
    /// that is still running.
    /// </summary>
    public void CancelCurrentCommand() => RevitKeyPress.Post(RevitKeyPress.Keys.Esc, 3);

    /// <summary>
    /// Runs two separate Revit tasks in order. The first creates, sizes and selects a temporary
    /// tray and posts Create Similar. The second deletes that tray by the id captured in `tempId`.
    /// If the first task threw, `tempId` stays 0. If no level was found, it is -1. The delete step
    /// still runs with that id, and any exception from either step is only logged.
    /// </summary>
    public async void CreateCableTray()
    {
        CancelCurrentCommand();
        
        var tempId = 0L;

        // Создание и размещение временного лотка 
        await RevitTask.RunAsync(() =>
        {
            try
            {
                // Looking up or creating the type may open its own transaction. That happens here,
                // before the placement transaction below, so the two are not nested.
                var cableTrayType = GetCableTrayType(Context.SelectedCableTrayType);
                
                // Height and width come from the context in millimetres and are converted. The
                // offset is passed on unconverted and is added straight to a level elevation in
                // internal units.
                var height = UnitConverter.MillimetersToInternal(Context.SelectedCableTraySize.Height);
                var width = UnitConverter.MillimetersToInternal(Context.SelectedCableTraySize.Width);
                
                _revitContext.Document.Transaction(_ =>
                {
                    tempId = CreateAndSelectTempCableTray(cableTrayType, 
                        height, 
                        width,
                        Context.Settings.Offset);
                }, TransactionNames.CreateElement);
                
                // Создание подобного лотка.
                _revitContext.UIApplication.PostCommand(RevitCommandId.LookupPostableCommandId(
                    PostableCommand.CreateSimilar));
            }
            catch (Exception e)
            {
                Logger.Error(e);
            }
        });
        
        // Удаление временного лотка.
        await RevitTask.RunAsync(() =>
        {
            try
            {
                _revitContext.Document.Transaction(_ =>
                {
                    // The temporary tray exists only to seed Create Similar.
                    _revitContext.Document.DeleteById(tempId);
                }, TransactionNames.Change);
            }
            catch (Exception e)
            {
                Logger.Error(e);
            }
        });
    }

    /// <summary>
    /// Matches the type name exactly against every `CableTrayType` in the document. If none
    /// matches, a type is created in its own transaction and returned.
    /// </summary>
    private CableTrayType GetCableTrayType(CableTrayTypeProxy cableTrayTypeProxy)
    {
        var existingCableTrayType = _revitContext.Document.GetElementsOfClass<CableTrayType>().FirstOrDefault(x => x.Name == cableTrayTypeProxy.Name);

        return existingCableTrayType ?? _revitContext.Document.Transaction(_ => CreateCableTrayTypePrivate(cableTrayTypeProxy), TransactionNames.CreateCableTrayType);
    }

    /// <summary>
    /// Fitting families are compared and changed per slot. The elbow-in and elbow-out fittings are
    /// read and written through type parameters holding element ids, while the other five use typed
    /// properties.
    /// </summary>
    public async Task LoadFittingFamilies(CableTrayTypeProxy cableTrayTypeProxy)
    {
        await RevitTask.RunAsync(() =>
        {
            var cableTrayType = GetCableTrayType(cableTrayTypeProxy);
            
            var elbowInParameter = cableTrayType.get_Parameter(BuiltInParameter.RBS_CABLETRAY_ELBOWIN_ID_PARAM);
            var elbowOutParameter = cableTrayType.get_Parameter(BuiltInParameter.RBS_CABLETRAY_ELBOWOUT_ID_PARAM);
            
            var elbowInId = elbowInParameter.AsElementId();
            var elbowOutId = elbowOutParameter.AsElementId();
            
            var elbowIn = _revitContext.Document.GetElementAs<FamilySymbol>(elbowInId);
            var elbowOut = _revitContext.Document.GetElementAs<FamilySymbol>(elbowOutId);
            
            FamilySymbol newElbow;
            FamilySymbol newElbowIn;
            FamilySymbol newElbowOut;
            FamilySymbol newTee;
            FamilySymbol newCross;
            FamilySymbol newTransition;
            FamilySymbol newUnion;
            
            // The non-short-circuit `|` makes all seven calls run, so each out symbol is assigned
            // and each needed family is loaded. With `||`, calls after the first true would be
            // skipped. For example, if only Elbow differs, the result is true and only `newElbow`
            // is non-null.
            var requiresChanges = 
                TryChangeFamily(cableTrayType.Elbow, cableTrayTypeProxy.Elbow, out newElbow) |
                TryChangeFamily(elbowIn, cableTrayTypeProxy.ElbowIn, out newElbowIn) |
                TryChangeFamily(elbowOut, cableTrayTypeProxy.ElbowOut, out newElbowOut) |
                TryChangeFamily(cableTrayType.Tee, cableTrayTypeProxy.Tee, out newTee) |
                TryChangeFamily(cableTrayType.Cross, cableTrayTypeProxy.Cross, out newCross) |
                TryChangeFamily(cableTrayType.Transition, cableTrayTypeProxy.Transition, out newTransition) |
                TryChangeFamily(cableTrayType.Union, cableTrayTypeProxy.Union, out newUnion);
            
            // No transaction is opened when every proxy slot is null or already uses a family of
            // the same name.
            if (!requiresChanges)
            {
                return;
            }
            
            // Only slots with a new symbol are written. Unchanged slots keep their current
            // fittings.
            _revitContext.Document.Transaction(_ =>
            {
                if (newElbowIn != null)
                {
                    elbowInParameter.Set(newElbowIn.Id);
                }
                
                if (newElbowOut != null)
                {
                    elbowOutParameter.Set(newElbowOut.Id);
                }
                
                if (newElbow != null)
                {
                    cableTrayType.Elbow = newElbow;
                }

                if (newTee != null)
                {
                    cableTrayType.Tee = newTee;
                }

                if (newCross != null)
                {
                    cableTrayType.Cross = newCross;
                }

                if (newTransition != null)
                {
                    cableTrayType.Transition = newTransition;
                }

                if (newUnion != null)
                {
                    cableTrayType.Union = newUnion;
                }
            });

            // Returns false, with a null symbol, when the proxy slot is empty, when the current
            // symbol's family already has the proxy's name, when the family can't be found or
            // loaded, or when it has no symbols. A null current symbol counts as needing a change.
            // `TryGetFamily` may load the family in its own transaction, which happens before the
            // assignment transaction.
            bool TryChangeFamily(FamilySymbol oldFamilySymbol, FamilyProxy newFamilyProxy, out FamilySymbol newFamilySymbol)
            {
                newFamilySymbol = null;
                
                if (newFamilyProxy is null)
                {
                    return false;
                }
                
                if (oldFamilySymbol != null && oldFamilySymbol.FamilyName == newFamilyProxy.Name)
                {
                    return false;
                }
                
                if (!TryGetFamily(newFamilyProxy, out var family))
                {
                    return false;
                }
                
                // Prefers a symbol whose name contains the proxy class text and either the Latin
                // material code or its Cyrillic look-alike from `GetSuffixFromMaterialCode`. With
                // material "M", a name containing the Cyrillic "М" also matches. Otherwise the
                // family's first symbol is taken.
                var symbol = family.GetFamilySymbols().FirstOrDefault(familySymbol => 
                    familySymbol.Name.Contains(cableTrayTypeProxy.Class.ToString()) &&
                    (familySymbol.Name.Contains(cableTrayTypeProxy.Material.Id) ||
                     familySymbol.Name.Contains(GetSuffixFromMaterialCode(cableTrayTypeProxy.Material.Id)))) ??
                             family.GetFamilySymbols().FirstOrDefault();
                
                newFamilySymbol = symbol;
                
                return symbol is not null;
            }
        });
    }

    /// <summary>
    /// Создание временного лотка и его размещение в проекте.
    /// </summary>
    private long CreateAndSelectTempCableTray(CableTrayType cableTrayType, double height, double width, double offset)
    {
        // Returns -1 without creating anything when no level can be resolved.
        var tempCableTray = CreateTempCableTray(cableTrayType, offset);
        
        if (tempCableTray is null)
        {
            return -1;
        }

        // Sizes are added to the document's size list before the parameters are set, as
        // ValidateCableTraySizes' summary describes.
        ValidateCableTraySizes(height, width);
        
        tempCableTray.get_Parameter(BuiltInParameter.RBS_CABLETRAY_HEIGHT_PARAM).Set(height); // Высота лотка.
        tempCableTray.get_Parameter(BuiltInParameter.RBS_CABLETRAY_WIDTH_PARAM).Set(width); // Ширина лотка.
        
        // Выделение временного лотка.
        _revitContext.Selection.SetElementIds(new List<ElementId> { tempCableTray.Id });

        // The id is returned as a number so the caller can delete the tray in a later, separate
        // Revit task.
        return RevitVersionResolver.GetValue(tempCableTray.Id);
    }

    private CableTray CreateTempCableTray(CableTrayType cableTrayType, double offsetFromLevel)
    {
        // Starts from the last level id kept in runtime settings. If `GetActiveLevel` yields no
        // level, no tray is created.
        var levelId = _serviceProvider.Get<RuntimeSettings>().LastLevelId;
        
        var levelElementId = LevelUtils.GetActiveLevel(_revitContext.Document, levelId)?.Id ?? ElementId.InvalidElementId;
        
        if (levelElementId == ElementId.InvalidElementId)
        {
            return null;
        }
        
        var activeLevel = _revitContext.Document.GetElementAs<Level>(levelElementId);
        
        // With a level elevation of 10.0 and an offset of 1.0, the tray runs from (0, 0, 11.0) to
        // (0.010, 0, 11.0) along X at the model origin.
        var elevation = activeLevel.Elevation + offsetFromLevel;
        var startPoint = new XYZ(0, 0, elevation);
        var endPoint = new XYZ(TempLength, 0, elevation); // Длина не менее одного миллиметра.

        return CableTray.Create(_revitContext.Document, cableTrayType.Id, startPoint, endPoint, levelElementId);
    }

    /// <summary>
    /// Валидирует размеры лотков. Из-за бага Revit, параметры типа лотка не записываются в список размеров лотков.
    /// </summary>
    /// <param name="sizes">Размеры.</param>
    public void ValidateCableTraySizes(params double[] sizes)
    {
        // Revit versions before 2017 are left unchanged. From 2017 on, each given size is checked
        // against the document's tray size list.
        if (_revitContext.Version < 2017)
        {
            return;
        }
        
        ValidateCableTraySizesRevit2017(sizes);
    }

    /// <summary>
    /// Sizes are internal lengths compared exactly with `Contains`. Each missing one is added with
    /// fixed inner and outer values of 0.100, and both flags are set to true.
    /// </summary>
    private void ValidateCableTraySizesRevit2017(IEnumerable<double> sizes)
    {
        var cableTraySizes = CableTraySizes.GetCableTraySizes(_revitContext.Document);

        foreach (var size in sizes)
        {
            if (!cableTraySizes.Contains(size))
            {
                cableTraySizes.AddSize(new MEPSize(size, 0.100, 0.100, true, true));
            }
        }
    }

    /// <summary>
    /// Must run inside a transaction, because it may duplicate a type and it sets parameters. The
    /// `Lazy` wrappers mean the template is searched for only when no type with the proxy's name
    /// exists. An existing type is not duplicated again, but its manufacturer, model and
    /// description are rewritten. The resulting type's id is stored back into the proxy.
    /// </summary>
    private CableTrayType CreateCableTrayTypePrivate(CableTrayTypeProxy cableTrayTypeProxy)
    {
        var cableTrayType = new Lazy<CableTrayType>(() => GetCableTrayType(cableTrayTypeProxy.Name));
        var templateCableTrayType = new Lazy<CableTrayType>(() => GetTemplateCableTrayType((CableTrayShape)cableTrayTypeProxy.ProductCableTrayType.CableTrayShape));
        
        var duplicatedCableTrayType = (cableTrayType.Value ?? templateCableTrayType.Value.Duplicate(cableTrayTypeProxy.Name));
        
        duplicatedCableTrayType.get_Parameter(BuiltInParameter.ALL_MODEL_MANUFACTURER)?.Set(ProjectLocalization.Manufacturer);
        duplicatedCableTrayType.get_Parameter(BuiltInParameter.ALL_MODEL_MODEL)?.Set(ContextLogic.GetCableTrayTypeModel(cableTrayTypeProxy));
        duplicatedCableTrayType.get_Parameter(BuiltInParameter.ALL_MODEL_DESCRIPTION)?.Set(ContextLogic.GetCableTrayTypeDescription(cableTrayTypeProxy));
        
        cableTrayTypeProxy.Id = RevitVersionResolver.GetValue(duplicatedCableTrayType.Id);
        
        // `Duplicate` returns an `ElementType`, so the result is cast back.
        return duplicatedCableTrayType as CableTrayType;
    }

    /// <summary>
    /// Rebuilds the context's tray type list from the document, then selects the entry whose id
    /// equals the document's default tray type. If the default type is filtered out,
    /// `SelectedCableTrayType` becomes null.
    /// </summary>
    public void LoadCableTrayTypesFromProject()
    {
        var document = _revitContext?.Document;
        
        if (document is null || !document.IsValidObject)
        {
            return;
        }
        
        // && binds tighter than ||. Types whose names start with "ZALLATRA" are always listed.
        // "ЭСКМ" types are listed only when their model string has more than three
        // underscore-separated parts; "A_B_C_D" gives 4 and passes, "A_B_C" gives 3 and is
        // dropped.
        Context.CableTrayTypes = _revitContext.Document.GetElementsOfClass<CableTrayType>().Where(x =>
            x.Name.StartsWith("ZALLATRA") || x.Name.StartsWith("ЭСКМ") && x.get_Parameter(BuiltInParameter.ALL_MODEL_MODEL)?.AsString()?.Split('_').Length > 3)
            .Select(x => Context.Logic.GetCableTrayType(RevitVersionResolver.GetValue(x.Id), x.Name, x.get_Parameter(BuiltInParameter.ALL_MODEL_MODEL)?.AsString() ?? ""))
            .ToList();
        
        var defaultCableTrayId = RevitVersionResolver.GetValue(_revitContext.Document.GetDefaultElementTypeId(ElementTypeGroup.CableTrayType));
        
        Context.SelectedCableTrayType = Context.CableTrayTypes.FirstOrDefault(x => x.Id == defaultCableTrayId);
    }

    /// <summary>
    /// First looks for the family by name in the document. Otherwise it loads the family from disk
    /// and looks it up by name again.
    /// </summary>
    private bool TryGetFamily(FamilyProxy familyProxy, out Family family)
    {
        family = _revitContext.Document.GetFamilyByName(familyProxy.Name);
        
        if (family is not null)
        {
            return true;
        }
        
        if (!LoadFamilyPrivate(familyProxy))
        {
            return false;
        }
        
        family = _revitContext.Document.GetFamilyByName(familyProxy.Name);
        
        return true;
    }

    /// <summary>
    /// Runs the same disk-loading logic as `TryGetFamily`, inside a Revit task.
    /// </summary>
    public async Task<bool> LoadFamily(FamilyProxy familyProxy)
    {
        return await RevitTask.RunAsync(() =>
        {
            return LoadFamilyPrivate(familyProxy);
        });
    }

    /// <summary>
    /// Two files are involved: `projectPath`, a copy saved by the running Revit version, and
    /// `projectPath2019`, the base file. After 2019, the saved copy is loaded when it is newer than
    /// the base file or the base file is missing. Otherwise the stale copy is deleted, the base
    /// file is loaded, and the family is saved again to `projectPath`. For example, a copy written
    /// before the base file was changed gets replaced. Equal write times also count as stale.
    /// </summary>
    private bool LoadFamilyPrivate(FamilyProxy familyProxy)
    {
        try
        {
            var projectPath = Context.AppPaths.GetFamilyPath(Context.Settings, familyProxy.Name);
            var projectPath2019 = Context.AppPaths.GetFamilyPath2019(Context.Settings, familyProxy.Name);
            
            if (_revitContext.Version > 2019 && File.Exists(projectPath))
            {
                if (!File.Exists(projectPath2019))
                {
                    return LoadFamilyWithTransaction(projectPath, out _);
                }
                
                var fileInfo = new FileInfo(projectPath);
                var fileInfo2019 = new FileInfo(projectPath2019);
                    
                if (fileInfo.LastWriteTimeUtc > fileInfo2019.LastWriteTimeUtc)
                {
                    return LoadFamilyWithTransaction(projectPath, out _);
                }

                if (File.Exists(projectPath2019))
                {
                    // This removes the saved copy, since it is not newer than the base file.
                    FileUtils.Delete(fileInfo, null);
                }
            }
                
            // Revit 2019 and earlier, and later versions without an upgraded copy, can only load
            // the 2019 file. Without it nothing is loaded, and the missing file is reported.
            if (!File.Exists(projectPath2019))
            {
                Logger.Error(new FileNotFoundException(null, projectPath2019));
                return false;
            }
        
            if (!LoadFamilyWithTransaction(projectPath2019, out var family))
            {
                return false;
            }
                
            // Saves the family just loaded from the base file to `projectPath`, so the next load
            // in this version can use that copy directly.
            if (_revitContext.Version > 2019)
            {
                family.EditFamily(familyDocument =>
                {
                    familyDocument.SaveAs(projectPath, RevitOptions.OverwriteSaveAs);
                    return false;
                });
            }

            return true;
        }
        catch (Exception exception)
        {
            Logger.Error(exception);
            
            return false;
        }
    }

    /// <summary>
    /// Makes the selected type the document's default tray type. The fittings window updates every
    /// type before it selects one, so the chosen type has to become the default last.
    /// </summary>
    public void SelectCableTrayType(CableTrayTypeProxy cableTrayType)
    {
        // Shares `UpdateCableTrayType`'s checks and its unawaited default-type change.
        UpdateCableTrayType(cableTrayType);
    }

    /// <summary>
    /// A null proxy or an Id of 0 or less means the type has not been created in the document yet,
    /// so nothing changes. The element is checked outside the Revit task. The default-type change
    /// inside the task is not awaited.
    /// </summary>
    public void UpdateCableTrayType(CableTrayTypeProxy cableTrayType)
    {
        if (cableTrayType is null || cableTrayType.Id <= 0)
        {
            return;
        }
        
        var cableTrayTypeId = RevitVersionResolver.NewElementId(cableTrayType.Id); // ID выбранного типа лотка.
        var item = _revitContext.Document.GetElement(cableTrayTypeId);

        if (item is not null && item.IsValidObject)
        {
            RevitTask.RunAsync(() =>
            {
                _revitContext.Document.Transaction(_ =>
                {
                    _revitContext.Document.SetDefaultElementTypeId(ElementTypeGroup.CableTrayType, cableTrayTypeId);
                });
            });
        }
    }

    /// <summary>
    /// A proxy counts as loaded only when its name exactly matches a valid, editable family whose
    /// name starts with one of the two prefixes. With no document, the name array is null and every
    /// proxy is marked not loaded.
    /// </summary>
    public void UpdateFamiliesStatus(List<FamilyProxy> families)
    {
        var allFamilyNames = _revitContext.Document
            ?.GetElementsOfClass<Family>()
            .Where(x => x.IsValidObject &&
                        x.IsEditable &&
                        (x.Name.StartsWith("ZALLATRA") || x.Name.StartsWith("ЭСКМ")))
            .Select(x => x.Name)
            .ToArray();
        
        families.ForEach(familyProxy => familyProxy.IsLoaded = allFamilyNames?.Contains(familyProxy.Name) == true);
    }

    /// <summary>
    /// Settings are reloaded first, so the current mounting mode and family names are used. An
    /// unknown mode or a blank family name places nothing.
    /// </summary>
    public void CreateMount()
    {
        CancelCurrentCommand();
        
        Context.Settings.Load();
        
        var familyName = Context.Settings.MountingMode switch
        {
            MountingMode.Ceiling => Context.Settings.CeilingFamilyName,
            MountingMode.CeilingFloor => Context.Settings.CeilingFloorFamilyName,
            MountingMode.Floor => Context.Settings.FloorFamilyName,
            MountingMode.Wall => Context.Settings.WallFamilyName,
            MountingMode.WallFlatwise => Context.Settings.WallFlatwiseFamilyName,
            _ => null
        };
        
        if (string.IsNullOrWhiteSpace(familyName))
        {
            return;
        }
        
        _revitMountingLogic.PlaceMountingInModel(familyName);
    }

    public void DeleteMounts()
    {
        CancelCurrentCommand();
        
        _revitMountingLogic.DeleteMounts();
    }

    /// <summary>
    /// Fire-and-forget: callers get no completion or error from schedule creation.
    /// </summary>
    public async void CreateSchedule() => await _revitQuantitiesLogic.Create();

    public async Task<ScheduleProxy[]> GetSchedules()
    {
        return await _revitQuantitiesLogic.GetQuantities();
    }

    public async void OpenSchedule(long scheduleId) => await _revitCommonLogic.OpenView(scheduleId);

    /// <summary>
    /// An unsaved document has an empty `PathName`, so its title is returned instead.
    /// </summary>
    public string GetDocumentPath()
    {
        var projectPath = _revitContext.Document.PathName;
        
        return string.IsNullOrWhiteSpace(projectPath) ? _revitContext.Document.Title : projectPath;
    }

    #region Privates

    /// <summary>
    /// Exact name match among tray element types. `CreateCableTrayTypePrivate` uses it to reuse an
    /// existing type instead of duplicating.
    /// </summary>
    private CableTrayType GetCableTrayType(string name) =>
        _revitContext.Document.GetElementsOfClassIsElementType<CableTrayType>().FirstOrDefault(x => x.Name == name);

    /// <summary>
    /// Among tray types that have fittings and the requested shape, takes the lowest id, so
    /// repeated calls pick the same template. It returns null if none match.
    /// </summary>
    private CableTrayType GetTemplateCableTrayType(CableTrayShape cableTrayShape) =>
        _revitContext.Document
            .GetElementsOfClassIsElementType<CableTrayType>()
            .Where(x => x.IsWithFitting && x.ShapeType == cableTrayShape)
            .OrderBy(x => RevitVersionResolver.GetValue(x.Id))
            .FirstOrDefault();

    #endregion

    #region Identity

    /// <summary>
    /// Fills product data on the changed elements. They are grouped by type so each type's model
    /// string is split only once. The model string is read as series_code_material_secondary. For
    /// example, "4_C1_M_2" gives no series prefix, code "C1", material "M" and secondary 2.
    /// "A_C1_M_x" gives prefix "A-" and secondary 0.
    /// </summary>
    public static void SetDataIdentity(
        Document document,
        Products products,
        ICollection<ElementId> modifiedElementIds)
    {
        if (modifiedElementIds is null || !modifiedElementIds.Any())
        {
            return;
        }

        document.Transaction(_ =>
        {
            var elementsByTypeId = new Dictionary<ElementId, List<Element>>();

            foreach (var elementId in modifiedElementIds)
            {
                var element = document.GetElement(elementId);

                // Elements without a valid type id are skipped and get no data.
                var typeId = element.GetTypeId();
                
                if (typeId is null)
                {
                    continue;
                }
                
                if (typeId == ElementId.InvalidElementId)
                {
                    continue;
                }

                if (elementsByTypeId.TryGetValue(typeId, out var elements))
                {
                    elements.Add(element);
                }
                else
                {
                    elementsByTypeId.Add(typeId, new List<Element>(capacity: 1) { element });
                }
            }

            foreach (var elementTypeId in elementsByTypeId.Keys)
            {
                var elementType = document.GetElement(elementTypeId);

                var elements = elementsByTypeId[elementTypeId];

                var properties = elementType.get_Parameter(BuiltInParameter.ALL_MODEL_MODEL)?.AsString()?.Split('_') ?? Array.Empty<string>();

                var cableTrayCategory = elementType.get_Parameter(BuiltInParameter.ALL_MODEL_DESCRIPTION)?.AsString();

                // A missing series and the series "4" both give an empty prefix. Any other series
                // value gets a trailing hyphen.
                var firstLetterOfSeries = properties.ElementAtOrDefault(0) switch
                {
                    null => "",
                    "4" => "",
                    var value => $"{value}-"
                };
                var code = properties.ElementAtOrDefault(1);
                var material = properties.ElementAtOrDefault(2);
                // A missing or non-numeric fourth part leaves `secondaryParameter` at 0.
                int.TryParse(properties.ElementAtOrDefault(3), out var secondaryParameter);

                foreach (var element in elements)
                {
                    var heightParameter = element.get_Parameter(BuiltInParameter.RBS_CABLETRAY_HEIGHT_PARAM);
                    // Converted without rounding and then truncated by the cast, so 99.9 mm
                    // becomes 99. A missing parameter gives 0.
                    var height = heightParameter is null ? default : UnitConverter.Convert(heightParameter.AsDouble(), Converting.Length_Internal_Millimeters, round: false);
                    var heightMillimeters = (int)height;

                    var widthParameter = element.get_Parameter(BuiltInParameter.RBS_CABLETRAY_WIDTH_PARAM);
                    var width = widthParameter is null ? default : UnitConverter.Convert(widthParameter.AsDouble(), Converting.Length_Internal_Millimeters, round: false);
                    var widthMillimeters = (int)width;

                    var productCableTray = products.GetProductCableTray(code, material, secondaryParameter, heightMillimeters, widthMillimeters);

                    // A height of 50 and a width of 100 with category "T" give "T 50 × 100". If
                    // either size is 0, only the category is used.
                    var productType = heightMillimeters > 0 && widthMillimeters > 0 ? $"{cableTrayCategory} {heightMillimeters} × {widthMillimeters}" : cableTrayCategory;
                    // Falls back to "---" when no product matches or its description is blank.
                    var partNr = !string.IsNullOrWhiteSpace(productCableTray?.Description) ? $"{firstLetterOfSeries}{productCableTray.Description}" : "---";
                    var type = productCableTray?.CableTrayType.Code ?? "---";

                    var lengthParameter = element.get_Parameter(BuiltInParameter.CURVE_ELEM_LENGTH);
                    // The count is the element length in metres, unrounded, matching the metre
                    // unit written below. Both weight parameters get the product weight, or 0 when
                    // there is no product.
                    var count = lengthParameter is null ? default : UnitConverter.Convert(lengthParameter.AsDouble(), Converting.Length_Internal_Meters, round: false);
                    var weight = productCableTray?.Weight ?? default;

                    SetParameterValue(element, AppConstants.SharedParameters.ADSK_Description, productType);
                    SetParameterValue(element, AppConstants.SharedParameters.ADSK_PartNr, partNr);
                    SetParameterValue(element, AppConstants.SharedParameters.ADSK_Type, type);
                    SetParameterValue(element, AppConstants.SharedParameters.ADSK_Manufacturer, ProjectLocalization.Manufacturer);
                    SetParameterValue(element, AppConstants.SharedParameters.ADSK_Count, count);
                    SetParameterValue(element, AppConstants.SharedParameters.ADSK_Units, DisplayUnits.m);
                    SetParameterValue(element, AppConstants.SharedParameters.ADSK_Weight, weight);
                    SetParameterValue(element, AppConstants.SharedParameters.ADSK_Weight_Element, weight);
                }
            }
        }, TransactionNames.ModifyElementAttributes);
    }

    /// <summary>
    /// Writes a shared parameter by GUID. It silently skips elements that lack the parameter or
    /// have it read-only, so elements of any category can be passed.
    /// </summary>
    private static void SetParameterValue(Element element, Guid guid, double value)
    {
        var parameter = element.get_Parameter(guid);
        
        if (parameter is not null && !parameter.IsReadOnly)
        {
            parameter.Set(value);
        }
    }
    
    /// <summary>
    /// String counterpart of the overload above, with the same skip rules.
    /// </summary>
    private static void SetParameterValue(Element element, Guid guid, string value)
    {
        var parameter = element.get_Parameter(guid);
        
        if (parameter is not null && !parameter.IsReadOnly)
        {
            parameter.Set(value);
        }
    }

    #endregion

    /// <summary>
    /// Sets each tray's offset from its level (RBS_OFFSET_PARAM) again to the value it reads, so that
    /// the tray keeps that offset from its reference level. The updaters call it for the trays added
    /// or changed.
    /// </summary>
    public void UpdateOffsetFromLevel(ICollection<ElementId> modifiedElementIds)
    {
        if (modifiedElementIds is null || !modifiedElementIds.Any())
        {
            return;
        }

        // Settings are reloaded on each call, so turning the updaters off takes effect without a
        // restart.
        Context.Settings.Load();

        if (!Context.Settings.IsUpdatersEnabled)
        {
            return;
        }

        _ = _revitContext.Document.Transaction(_ => modifiedElementIds.ForEach(elementId =>
        {
            // Ids that are not cable trays, or trays without an offset parameter, are skipped. The
            // rest keep their offset value.
            if (_revitContext.Document.GetElement(elementId) is not CableTray cableTray)
            {
                return;
            }

            var offsetFromLevel = cableTray.get_Parameter(BuiltInParameter.RBS_OFFSET_PARAM)?.AsDouble();

            if (offsetFromLevel is null)
            {
                return;
            }

            cableTray.get_Parameter(BuiltInParameter.RBS_OFFSET_PARAM).Set(offsetFromLevel.Value);
        }));
    }

    /// <summary>
    /// Levels are ordered by elevation, and each elevation is converted to millimetres for the
    /// proxy.
    /// </summary>
    public async Task<LevelProxy[]> GetLevels() => await RevitTask.RunAsync(() => _revitContext.Document
        .GetElementsOfClass<Level>()
        .OrderBy(x => x.Elevation)
        .Select(x => new LevelProxy(RevitVersionResolver.GetValue(x.Id),
            x.Name,
            UnitConverter.MillimetersFromInternal(x.Elevation))).ToArray());

    public async Task<ProductQuantity[]> GetProductQuantities()
    {
        // `ConfigureAwait(false)` lets `Regroup` run off the calling context after the document
        // read finishes.
        return ProductQuantity.Regroup(await _revitProductQuantitiesLogic.GetProductsInDocument().ConfigureAwait(false));
    }
    
    public void RefreshUpdatersState() => _serviceProvider.Get<UpdaterManager>().RefreshUpdatersState();

    /// <summary>
    /// C# does not allow an out parameter to be used inside a lambda. The family is therefore
    /// captured in a local variable and copied out after the transaction.
    /// </summary>
    private bool LoadFamilyWithTransaction(string path, out Family loadedFamily)
    {
        Family localFamily = null;
        
        var result = _revitContext.Document.Transaction(_ => _revitContext.Document.LoadFamily(path, RevitOptions.ProjectOverwriteFamilyLoad, out localFamily), TransactionNames.LoadFamily);
        
        loadedFamily = localFamily;
        
        return result;
    }

    /// <summary>
    /// Maps the Latin codes L, M and N to their Cyrillic look-alikes, so symbol names written in
    /// Cyrillic still match. Any other code gives "---".
    /// </summary>
    internal static string GetSuffixFromMaterialCode(string materialCode) => materialCode switch
    {
        "L" => "Л",
        "M" => "М",
        "N" => "Н",
        _ => "---"
    };
}
