using System.Collections.Generic;
using Autodesk.Revit.DB;
using ZALLATRA.Logic.Model.RevitProxy;

namespace ZALLATRA.Revit.Logic.Parameters;

public partial class ForgeConverter
{
    #region Fields

    /// <summary>
    /// Read through DisplayUnits. A proxy with no entry (e.g. DUT_UNDEFINED) yields UnitTypeId.General,
    /// the unit of plain numbers.
    /// </summary>
    private static Dictionary<DisplayUnitTypeProxy, ForgeTypeId> _displayUnits;

    /// <summary>
    /// Read through Groups. A proxy with no entry yields GroupTypeId.General.
    /// </summary>
    private static Dictionary<ParameterGroupProxy, ForgeTypeId> _groups;

    /// <summary>
    /// Read through ParameterTypes. A proxy with no entry also yields GroupTypeId.General.
    /// </summary>
    private static Dictionary<ParameterTypeProxy, ForgeTypeId> _parameterTypes;

    /// <summary>
    /// Read through UnitTypes. A proxy with no entry also yields GroupTypeId.General.
    /// </summary>
    private static Dictionary<UnitTypeProxy, ForgeTypeId> _unitTypes;

    /// <summary>
    /// Reverse of the display-unit map, read through ForgeDisplayUnits. Each ForgeTypeId key holds
    /// one proxy, so if several proxies share an identifier only one comes back. A null ForgeTypeId
    /// makes TryGetValue throw ArgumentNullException instead of returning Undefined.
    /// </summary>
    private static Dictionary<ForgeTypeId, DisplayUnitTypeProxy> _forgeDisplayUnits;

    /// <summary>
    /// Read through ForgeGroups. A miss yields ParameterGroupProxy.INVALID.
    /// </summary>
    private static Dictionary<ForgeTypeId, ParameterGroupProxy> _forgeGroups;

    /// <summary>
    /// Read through ForgeTypes. A miss yields ParameterTypeProxy.Invalid.
    /// </summary>
    private static Dictionary<ForgeTypeId, ParameterTypeProxy> _forgeTypes;

    /// <summary>
    /// Read through ForgeUnits. A miss yields UnitTypeProxy.Undefined.
    /// </summary>
    private static Dictionary<ForgeTypeId, UnitTypeProxy> _forgeUnits;

    #endregion

    #region Methods

    /// <returns>
    ///     Возвращает значение <see cref="ForgeTypeId" />, соответствующее значению
    ///     <paramref name="displayUnitTypeProxy" />, иначе получает значение <see cref="UnitTypeId.General" /> по умолчанию
    /// </returns>
    public static ForgeTypeId GetDisplayUnitId(DisplayUnitTypeProxy displayUnitTypeProxy) =>
        DisplayUnits.TryGetValue(displayUnitTypeProxy, out var unitType) ? unitType : UnitTypeId.General;

    /// <returns>
    ///     Возвращает значение <see cref="ForgeTypeId" />, соответствующее значению
    ///     <paramref name="parameterGroupProxy" />, иначе получает значение <see cref="GroupTypeId.General" /> по умолчанию
    /// </returns>
    public static ForgeTypeId GetGroupId(ParameterGroupProxy parameterGroupProxy) =>
        Groups.TryGetValue(parameterGroupProxy, out var groupType) ? groupType : GroupTypeId.General;

    /// <returns>
    ///     Возвращает значение <see cref="ForgeTypeId" />, соответствующее значению
    ///     <paramref name="parameterTypeProxy" />, иначе получает значение <see cref="GroupTypeId.General" /> по умолчанию
    /// </returns>
    public static ForgeTypeId GetParameterTypesId(ParameterTypeProxy parameterTypeProxy) =>
        ParameterTypes.TryGetValue(parameterTypeProxy, out var parameterType)
            ? parameterType
            : GroupTypeId.General;

    /// <returns>
    ///     Возвращает значение <see cref="ForgeTypeId" />, соответствующее значению <paramref name="unitTypeProxy" />, иначе
    ///     получает значение <see cref="GroupTypeId.General" /> по умолчанию
    /// </returns>
    public static ForgeTypeId GetUnitTypeId(UnitTypeProxy unitTypeProxy) =>
        UnitTypes.TryGetValue(unitTypeProxy, out var unitType) ? unitType : GroupTypeId.General;

    /// <returns>
    ///     Возвращает значение <see cref="DisplayUnitTypeProxy" />, соответствующее значению
    ///     <paramref name="forgeTypeId" />, иначе получает значение <see cref="DisplayUnitTypeProxy.Undefined" /> по умолчанию
    /// </returns>
    public static DisplayUnitTypeProxy GetDisplayUnit(ForgeTypeId forgeTypeId) =>
        ForgeDisplayUnits.TryGetValue(forgeTypeId, out var displayUnit) ? displayUnit : DisplayUnitTypeProxy.Undefined;

    /// <returns>
    ///     Возвращает значение <see cref="ParameterGroupProxy" />, соответствующее значению
    ///     <paramref name="forgeTypeId" />, иначе получает значение <see cref="ParameterGroupProxy.INVALID" /> по умолчанию
    /// </returns>
    public static ParameterGroupProxy GetParameterGroup(ForgeTypeId forgeTypeId) =>
        ForgeGroups.TryGetValue(forgeTypeId, out var parameterGroup) ? parameterGroup : ParameterGroupProxy.INVALID;

    /// <returns>
    ///     Возвращает значение <see cref="ParameterTypeProxy" />, соответствующее значению
    ///     <paramref name="forgeTypeId" />, иначе получает значение <see cref="ParameterTypeProxy.Invalid" /> по умолчанию
    /// </returns>
    public static ParameterTypeProxy GetParameterType(ForgeTypeId forgeTypeId) =>
        ForgeTypes.TryGetValue(forgeTypeId, out var parameterType) ? parameterType : ParameterTypeProxy.Invalid;

    /// <returns>
    ///     Возвращает значение <see cref="UnitTypeProxy" />, соответствующее значению <paramref name="forgeTypeId" />, иначе
    ///     получает значение <see cref="UnitTypeProxy.Undefined" /> по умолчанию
    /// </returns>
    public static UnitTypeProxy GetUnitType(ForgeTypeId forgeTypeId) =>
        ForgeUnits.TryGetValue(forgeTypeId, out var unitType) ? unitType : UnitTypeProxy.Undefined;

    #endregion
}
