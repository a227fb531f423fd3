/*
 * Contract for actions on a Revit model: cable tray types and their fitting families, mounts,
 * schedules and levels. Context can only be set, never read back, and Clone returns another
 * IRevitLogic. Queries and family loading return tasks, and LoadFamily reports its outcome as a
 * bool; commands such as CreateMount, DeleteMounts and CreateSchedule return nothing.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using ZALLATRA.Logic.Model.RevitProxy;

#nullable enable
namespace ZALLATRA.Logic.Model;

public interface IRevitLogic
{
    IRevitLogic Clone();
    Context Context { set; }

    void CancelCurrentCommand();
    void CreateCableTray();
    void CreateCableTrayType(CableTrayTypeProxy cableTrayTypeProxy);
    void LoadCableTrayTypesFromProject();
    Task<bool> LoadFamily(FamilyProxy familyProxy);
    Task LoadFittingFamilies(CableTrayTypeProxy cableTrayType);
    void SelectCableTrayType(CableTrayTypeProxy cableTrayType);
    void UpdateCableTrayType(CableTrayTypeProxy cableTrayType);
    void UpdateFamiliesStatus(List<FamilyProxy> families);

    void CreateMount();
    void DeleteMounts();

    void CreateSchedule();
    void OpenSchedule(long scheduleId);

    /// <summary>
    /// Получение пути к модели.
    /// </summary>
    /// <returns>Путь к модели.</returns>
    string GetDocumentPath();
    Task<LevelProxy[]> GetLevels();
    Task<ProductQuantity[]> GetProductQuantities();
    Task<ScheduleProxy[]> GetSchedules();
    void RefreshUpdatersState();
}
