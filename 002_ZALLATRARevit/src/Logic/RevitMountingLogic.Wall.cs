using Autodesk.Revit.DB;
using ZALLATRA.Logic.Application;

namespace ZALLATRA.Revit.Logic
{
    public partial class RevitMountingLogic
    {
        /// <summary>
        /// The distance from the wall face to the tray axis that a wall support family gives in its
        /// ADSK_Size_Offset; -1 (no offset) when the family has no such value.
        /// </summary>
        private static double GetFamilyInstanceOffset(FamilyInstance familyInstance) =>
            familyInstance.get_Parameter(AppConstants.SharedParameters.ADSK_Size_Offset) is { HasValue: true } parameter
                ? parameter.AsDouble()
                : -1;
    }
}
