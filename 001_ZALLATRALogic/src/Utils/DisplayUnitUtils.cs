using System;
using ZALLATRA.Logic.Model.RevitProxy;
using ZALLATRA.Logic.Resources;

namespace ZALLATRA.Logic.Utils
{
    public static class DisplayUnitUtils
    {
        /// <summary>
        /// The unit's abbreviation in the project language, for the units UnitConverter converts.
        /// </summary>
        public static string GetDisplayUnit(this DisplayUnitTypeProxy displayUnit) => displayUnit switch
        {
            DisplayUnitTypeProxy.DUT_MILLIMETERS => DisplayUnits.mm,
            DisplayUnitTypeProxy.DUT_CENTIMETERS => DisplayUnits.cm,
            DisplayUnitTypeProxy.DUT_METERS => DisplayUnits.m,
            _ => throw new ArgumentOutOfRangeException(nameof(displayUnit), displayUnit, null)
        };
    }
}
