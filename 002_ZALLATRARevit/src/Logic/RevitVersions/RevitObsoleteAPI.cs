/*
 * Static wrappers, grouped by Revit version, for API calls whose form differs between versions.
 * They cover setting a schedule field to show totals, building and reading element ids as 64-bit
 * values, and replacing family parameters or inserting parameter bindings. For the last two, the
 * group is passed as a ParameterGroupProxy and converted to a group id by ForgeConverter.
 */
using Autodesk.Revit.DB;
using ZALLATRA.Logic.Model.RevitProxy;
using ZALLATRA.Revit.Logic.Parameters;

namespace ZALLATRA.Revit.Logic.RevitVersions
{
    public static class Revit2017
    {
        public static class Schedules
        {
            public static void SetTotalDisplayType(ScheduleField scheduleField)
            {
                // Fields that cannot be totalled are left unchanged instead of raising an error.
                if (scheduleField.CanTotal())
                {
                    scheduleField.DisplayType = ScheduleFieldDisplayType.Totals;
                }
            }
        }
    }

    public static class Revit2024
    {
        public static class ElementId
        {
            /// <summary>
            /// Builds the id from a 64-bit value, so ids larger than the int range are kept intact.
            /// </summary>
            public static Autodesk.Revit.DB.ElementId NewElementId(long id)
            {
                return new Autodesk.Revit.DB.ElementId(id);
            }

            public static long GetValue(Autodesk.Revit.DB.ElementId elementId)
            {
                return elementId.Value;
            }
        }

        public static class FamilyManager
        {
            /// <summary>
            /// Converts the proxy group to a group id, then replaces the family parameter with the
            /// given shared definition; the overload below does the same by parameter name.
            /// </summary>
            public static FamilyParameter ReplaceParameter(Autodesk.Revit.DB.FamilyManager familyManager, FamilyParameter familyParameter, ExternalDefinition externalDefinition, ParameterGroupProxy parameterGroup, bool isInstance)
            {
                var groupId = ForgeConverter.GetGroupId(parameterGroup);
                return familyManager.ReplaceParameter(familyParameter, externalDefinition, groupId, isInstance);
            }

            public static FamilyParameter ReplaceParameter(Autodesk.Revit.DB.FamilyManager familyManager, FamilyParameter familyParameter, string parameterName, ParameterGroupProxy parameterGroup, bool isInstance)
            {
                var groupId = ForgeConverter.GetGroupId(parameterGroup);
                return familyManager.ReplaceParameter(familyParameter, parameterName, groupId, isInstance);
            }
        }

        public static class Parameters
        {
            public static class BindingMaps
            {
                /// <summary>
                /// The group proxy is converted to a group id before the definition and binding are
                /// inserted into the map.
                /// </summary>
                public static void Insert(BindingMap bindingMap, Definition definition, Binding binding, ParameterGroupProxy parameterGroup)
                {
                    var groupId = ForgeConverter.GetGroupId(parameterGroup);
                    bindingMap.Insert(definition, binding, groupId);
                }
            }
        }
    }
}
