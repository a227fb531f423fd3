using System;
using ZALLATRA.Logic.Model.RevitProxy;

namespace ZALLATRA.Logic.Utils
{
    public enum Converting
    {
        Length_Internal_Millimeters,
        Length_Internal_Meters,
        FeetToMillimetres = Length_Internal_Millimeters
    }

    /// <summary>
    /// Conversions to and from Revit's internal length unit, the foot.
    /// </summary>
    public static class UnitConverter
    {
        private const double MillimetersPerFoot = 304.8;

        public static double MillimetersToInternal(double millimeters) => millimeters / MillimetersPerFoot;

        public static double MillimetersFromInternal(double value) => value * MillimetersPerFoot;

        /// <summary>
        /// round keeps six decimals, which drops the conversion's floating-point noise.
        /// </summary>
        public static double Convert(this double value, Converting converting, bool round = true)
        {
            var result = converting switch
            {
                Converting.Length_Internal_Millimeters => MillimetersFromInternal(value),
                Converting.Length_Internal_Meters => MillimetersFromInternal(value) / 1000,
                _ => throw new ArgumentOutOfRangeException(nameof(converting), converting, null)
            };

            return round ? Math.Round(result, 6) : result;
        }

        public static double ConvertToInternalUnits(double value, DisplayUnitTypeProxy displayUnit) =>
            MillimetersToInternal(value * GetMillimeters(displayUnit));

        public static double ConvertFromInternalUnits(double value, DisplayUnitTypeProxy displayUnit) =>
            MillimetersFromInternal(value) / GetMillimeters(displayUnit);

        /// <summary>
        /// The length units the settings offer.
        /// </summary>
        private static double GetMillimeters(DisplayUnitTypeProxy displayUnit) => displayUnit switch
        {
            DisplayUnitTypeProxy.DUT_MILLIMETERS => 1,
            DisplayUnitTypeProxy.DUT_CENTIMETERS => 10,
            DisplayUnitTypeProxy.DUT_METERS => 1000,
            _ => throw new ArgumentOutOfRangeException(nameof(displayUnit), displayUnit, null)
        };
    }
}
