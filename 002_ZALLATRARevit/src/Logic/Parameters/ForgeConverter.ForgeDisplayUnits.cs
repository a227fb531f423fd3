/*
 * Maps Revit unit identifiers (ForgeTypeId values taken from UnitTypeId) to the program's own
 * DisplayUnitTypeProxy values through one lookup table. The table sits behind a private static
 * property of the partial ForgeConverter class. It is built on the first read and then kept in the
 * _forgeDisplayUnits field, so each later read returns the same instance without rebuilding it. No
 * call order is needed, because the first read does the building itself. The only shared state is
 * that cached field.
 */
using System.Collections.Generic;

using Autodesk.Revit.DB;

using ZALLATRA.Logic.Model.RevitProxy;

namespace ZALLATRA.Revit.Logic.Parameters {
  public partial class ForgeConverter {
    /// <summary>
    /// Returns the ForgeTypeId-to-proxy table, building it lazily. On the first read the cached
    /// field is null, so the getter fills a new dictionary, stores it and returns it. On every
    /// later read the field is already set, so the getter skips the whole block and returns the
    /// stored instance. For example, looking up UnitTypeId.Millimeters in the result gives
    /// DisplayUnitTypeProxy.DUT_MILLIMETERS. The table maps in one direction only; going from a
    /// proxy back to a ForgeTypeId would need a separate structure.
    /// </summary>
    private static Dictionary<ForgeTypeId, DisplayUnitTypeProxy> ForgeDisplayUnits {
      get {
        // The getter reads the field once into a local and works only with that local afterwards.
        // The value it returns is therefore the one it just checked or built, not a second read of
        // the field.
        Dictionary<ForgeTypeId, DisplayUnitTypeProxy> dictionary = _forgeDisplayUnits;
        // Null means the table has not been built yet. Once the assignment to _forgeDisplayUnits
        // at the end of this block has run, this branch is skipped for the rest of the process.
        if (dictionary == null) {
          // No comparer is passed, so keys are matched by the default equality and hash code of
          // ForgeTypeId. A ForgeTypeId that is not one of the keys below finds no entry. With the
          // indexer that lookup throws KeyNotFoundException, and with TryGetValue it returns
          // false.
          dictionary = new Dictionary<ForgeTypeId, DisplayUnitTypeProxy>();
          // Entries are added with the indexer setter rather than Add. If a key is written twice,
          // the later line silently replaces the earlier value instead of throwing
          // ArgumentException. The order of the lines has no effect on lookups. This first group
          // covers lengths, then areas and volumes follow.
          dictionary[UnitTypeId.Meters] = DisplayUnitTypeProxy.DUT_METERS;
          dictionary[UnitTypeId.Centimeters] = DisplayUnitTypeProxy.DUT_CENTIMETERS;
          dictionary[UnitTypeId.Millimeters] = DisplayUnitTypeProxy.DUT_MILLIMETERS;
          // Several key names and proxy names differ here: Feet maps to DUT_DECIMAL_FEET and
          // Inches maps to DUT_DECIMAL_INCHES. When searching for an entry by its proxy name,
          // search for the exact DUT_ spelling rather than the UnitTypeId name.
          dictionary[UnitTypeId.Feet] = DisplayUnitTypeProxy.DUT_DECIMAL_FEET;
          // FeetFractionalInches and FractionalInches are separate keys with separate proxies.
          // Removing one does not cover the other.
          dictionary[UnitTypeId.FeetFractionalInches] = DisplayUnitTypeProxy.DUT_FEET_FRACTIONAL_INCHES;
          dictionary[UnitTypeId.FractionalInches] = DisplayUnitTypeProxy.DUT_FRACTIONAL_INCHES;
          dictionary[UnitTypeId.Inches] = DisplayUnitTypeProxy.DUT_DECIMAL_INCHES;
          dictionary[UnitTypeId.Acres] = DisplayUnitTypeProxy.DUT_ACRES;
          dictionary[UnitTypeId.Hectares] = DisplayUnitTypeProxy.DUT_HECTARES;
          // MetersCentimeters is its own key. A combined meters-and-centimeters identifier does
          // not fall back to the Meters or Centimeters entries above.
          dictionary[UnitTypeId.MetersCentimeters] = DisplayUnitTypeProxy.DUT_METERS_CENTIMETERS;
          dictionary[UnitTypeId.CubicYards] = DisplayUnitTypeProxy.DUT_CUBIC_YARDS;
          dictionary[UnitTypeId.SquareFeet] = DisplayUnitTypeProxy.DUT_SQUARE_FEET;
          dictionary[UnitTypeId.SquareMeters] = DisplayUnitTypeProxy.DUT_SQUARE_METERS;
          dictionary[UnitTypeId.CubicFeet] = DisplayUnitTypeProxy.DUT_CUBIC_FEET;
          dictionary[UnitTypeId.CubicMeters] = DisplayUnitTypeProxy.DUT_CUBIC_METERS;
          // Degrees maps to DUT_DECIMAL_DEGREES, while DegreesMinutes on the next line has its own
          // proxy. SlopeDegrees, Radians and Gradians appear much further down as separate keys.
          dictionary[UnitTypeId.Degrees] = DisplayUnitTypeProxy.DUT_DECIMAL_DEGREES;
          dictionary[UnitTypeId.DegreesMinutes] = DisplayUnitTypeProxy.DUT_DEGREES_AND_MINUTES;
          // General, Fixed and Percentage carry no physical dimension. They are still ordinary
          // keys, so they resolve like every other entry.
          dictionary[UnitTypeId.General] = DisplayUnitTypeProxy.DUT_GENERAL;
          dictionary[UnitTypeId.Fixed] = DisplayUnitTypeProxy.DUT_FIXED;
          dictionary[UnitTypeId.Percentage] = DisplayUnitTypeProxy.DUT_PERCENTAGE;
          dictionary[UnitTypeId.SquareInches] = DisplayUnitTypeProxy.DUT_SQUARE_INCHES;
          dictionary[UnitTypeId.SquareCentimeters] = DisplayUnitTypeProxy.DUT_SQUARE_CENTIMETERS;
          dictionary[UnitTypeId.SquareMillimeters] = DisplayUnitTypeProxy.DUT_SQUARE_MILLIMETERS;
          dictionary[UnitTypeId.CubicInches] = DisplayUnitTypeProxy.DUT_CUBIC_INCHES;
          dictionary[UnitTypeId.CubicCentimeters] = DisplayUnitTypeProxy.DUT_CUBIC_CENTIMETERS;
          dictionary[UnitTypeId.CubicMillimeters] = DisplayUnitTypeProxy.DUT_CUBIC_MILLIMETERS;
          dictionary[UnitTypeId.Liters] = DisplayUnitTypeProxy.DUT_LITERS;
          dictionary[UnitTypeId.UsGallons] = DisplayUnitTypeProxy.DUT_GALLONS_US;
          dictionary[UnitTypeId.KilogramsPerCubicMeter] = DisplayUnitTypeProxy.DUT_KILOGRAMS_PER_CUBIC_METER;
          dictionary[UnitTypeId.PoundsMassPerCubicFoot] = DisplayUnitTypeProxy.DUT_POUNDS_MASS_PER_CUBIC_FOOT;
          dictionary[UnitTypeId.PoundsMassPerCubicInch] = DisplayUnitTypeProxy.DUT_POUNDS_MASS_PER_CUBIC_INCH;
          dictionary[UnitTypeId.BritishThermalUnits] = DisplayUnitTypeProxy.DUT_BTUS;
          dictionary[UnitTypeId.Calories] = DisplayUnitTypeProxy.DUT_CALORIES;
          dictionary[UnitTypeId.Kilocalories] = DisplayUnitTypeProxy.DUT_KILOCALORIES;
          dictionary[UnitTypeId.Joules] = DisplayUnitTypeProxy.DUT_JOULES;
          dictionary[UnitTypeId.KilowattHours] = DisplayUnitTypeProxy.DUT_KILOWATTS_HOUR;
          dictionary[UnitTypeId.Therms] = DisplayUnitTypeProxy.DUT_THERMS;
          // The "per 100 feet" water-column key here is different from
          // InchesOfWater60DegreesFahrenheit further down, and each has its own proxy. The same
          // split occurs for the FeetOfWater39_2DegreesFahrenheit pair.
          dictionary[UnitTypeId.InchesOfWater60DegreesFahrenheitPer100Feet] = DisplayUnitTypeProxy.DUT_INCHES_OF_WATER_PER_100_FEET;
          dictionary[UnitTypeId.PascalsPerMeter] = DisplayUnitTypeProxy.DUT_PASCALS_PER_METER;
          dictionary[UnitTypeId.Watts] = DisplayUnitTypeProxy.DUT_WATTS;
          dictionary[UnitTypeId.Kilowatts] = DisplayUnitTypeProxy.DUT_KILOWATTS;
          dictionary[UnitTypeId.BritishThermalUnitsPerSecond] = DisplayUnitTypeProxy.DUT_BTUS_PER_SECOND;
          dictionary[UnitTypeId.BritishThermalUnitsPerHour] = DisplayUnitTypeProxy.DUT_BTUS_PER_HOUR;
          dictionary[UnitTypeId.CaloriesPerSecond] = DisplayUnitTypeProxy.DUT_CALORIES_PER_SECOND;
          dictionary[UnitTypeId.KilocaloriesPerSecond] = DisplayUnitTypeProxy.DUT_KILOCALORIES_PER_SECOND;
          dictionary[UnitTypeId.WattsPerSquareFoot] = DisplayUnitTypeProxy.DUT_WATTS_PER_SQUARE_FOOT;
          dictionary[UnitTypeId.WattsPerSquareMeter] = DisplayUnitTypeProxy.DUT_WATTS_PER_SQUARE_METER;
          dictionary[UnitTypeId.InchesOfWater60DegreesFahrenheit] = DisplayUnitTypeProxy.DUT_INCH_OF_WATER60_F;
          dictionary[UnitTypeId.Pascals] = DisplayUnitTypeProxy.DUT_PASCALS;
          dictionary[UnitTypeId.Kilopascals] = DisplayUnitTypeProxy.DUT_KILOPASCALS;
          dictionary[UnitTypeId.Megapascals] = DisplayUnitTypeProxy.DUT_MEGAPASCALS;
          dictionary[UnitTypeId.PoundsForcePerSquareInch] = DisplayUnitTypeProxy.DUT_POUNDS_FORCE_PER_SQUARE_INCH;
          dictionary[UnitTypeId.InchesOfMercury32DegreesFahrenheit] = DisplayUnitTypeProxy.DUT_INCHES_OF_MERCURY32_F;
          dictionary[UnitTypeId.MillimetersOfMercury] = DisplayUnitTypeProxy.DUT_MILLIMETERS_OF_MERCURY;
          dictionary[UnitTypeId.Atmospheres] = DisplayUnitTypeProxy.DUT_ATMOSPHERES;
          dictionary[UnitTypeId.Bars] = DisplayUnitTypeProxy.DUT_BARS;
          dictionary[UnitTypeId.Fahrenheit] = DisplayUnitTypeProxy.DUT_FAHRENHEIT;
          dictionary[UnitTypeId.Celsius] = DisplayUnitTypeProxy.DUT_CELSIUS;
          dictionary[UnitTypeId.Kelvin] = DisplayUnitTypeProxy.DUT_KELVIN;
          dictionary[UnitTypeId.Rankine] = DisplayUnitTypeProxy.DUT_RANKINE;
          dictionary[UnitTypeId.FeetPerMinute] = DisplayUnitTypeProxy.DUT_FEET_PER_MINUTE;
          dictionary[UnitTypeId.MetersPerSecond] = DisplayUnitTypeProxy.DUT_METERS_PER_SECOND;
          dictionary[UnitTypeId.CentimetersPerMinute] = DisplayUnitTypeProxy.DUT_CENTIMETERS_PER_MINUTE;
          dictionary[UnitTypeId.CubicFeetPerMinute] = DisplayUnitTypeProxy.DUT_CUBIC_FEET_PER_MINUTE;
          dictionary[UnitTypeId.LitersPerSecond] = DisplayUnitTypeProxy.DUT_LITERS_PER_SECOND;
          dictionary[UnitTypeId.CubicMetersPerSecond] = DisplayUnitTypeProxy.DUT_CUBIC_METERS_PER_SECOND;
          dictionary[UnitTypeId.CubicMetersPerHour] = DisplayUnitTypeProxy.DUT_CUBIC_METERS_PER_HOUR;
          dictionary[UnitTypeId.UsGallonsPerMinute] = DisplayUnitTypeProxy.DUT_GALLONS_US_PER_MINUTE;
          dictionary[UnitTypeId.UsGallonsPerHour] = DisplayUnitTypeProxy.DUT_GALLONS_US_PER_HOUR;
          // Electrical units start here: current, voltage and frequency, then lighting, then
          // apparent power and horsepower.
          dictionary[UnitTypeId.Amperes] = DisplayUnitTypeProxy.DUT_AMPERES;
          dictionary[UnitTypeId.Kiloamperes] = DisplayUnitTypeProxy.DUT_KILOAMPERES;
          dictionary[UnitTypeId.Milliamperes] = DisplayUnitTypeProxy.DUT_MILLIAMPERES;
          dictionary[UnitTypeId.Volts] = DisplayUnitTypeProxy.DUT_VOLTS;
          dictionary[UnitTypeId.Kilovolts] = DisplayUnitTypeProxy.DUT_KILOVOLTS;
          dictionary[UnitTypeId.Millivolts] = DisplayUnitTypeProxy.DUT_MILLIVOLTS;
          // Hertz and CyclesPerSecond are two distinct keys, each paired with its own proxy value.
          // A lookup by one never returns the other's proxy.
          dictionary[UnitTypeId.Hertz] = DisplayUnitTypeProxy.DUT_HERTZ;
          dictionary[UnitTypeId.CyclesPerSecond] = DisplayUnitTypeProxy.DUT_CYCLES_PER_SECOND;
          dictionary[UnitTypeId.Lux] = DisplayUnitTypeProxy.DUT_LUX;
          dictionary[UnitTypeId.Footcandles] = DisplayUnitTypeProxy.DUT_FOOTCANDLES;
          dictionary[UnitTypeId.Footlamberts] = DisplayUnitTypeProxy.DUT_FOOTLAMBERTS;
          dictionary[UnitTypeId.CandelasPerSquareMeter] = DisplayUnitTypeProxy.DUT_CANDELAS_PER_SQUARE_METER;
          dictionary[UnitTypeId.Candelas] = DisplayUnitTypeProxy.DUT_CANDELAS;
          dictionary[UnitTypeId.Lumens] = DisplayUnitTypeProxy.DUT_LUMENS;
          dictionary[UnitTypeId.VoltAmperes] = DisplayUnitTypeProxy.DUT_VOLT_AMPERES;
          dictionary[UnitTypeId.KilovoltAmperes] = DisplayUnitTypeProxy.DUT_KILOVOLT_AMPERES;
          dictionary[UnitTypeId.Horsepower] = DisplayUnitTypeProxy.DUT_HORSEPOWER;
          // Force units and their per-length, per-area and moment forms follow. The key prefix
          // Dekanewton is spelled DECANEWTON in every matching proxy name, so a text search for
          // one spelling will not find the other.
          dictionary[UnitTypeId.Newtons] = DisplayUnitTypeProxy.DUT_NEWTONS;
          dictionary[UnitTypeId.Dekanewtons] = DisplayUnitTypeProxy.DUT_DECANEWTONS;
          dictionary[UnitTypeId.Kilonewtons] = DisplayUnitTypeProxy.DUT_KILONEWTONS;
          dictionary[UnitTypeId.Meganewtons] = DisplayUnitTypeProxy.DUT_MEGANEWTONS;
          dictionary[UnitTypeId.Kips] = DisplayUnitTypeProxy.DUT_KIPS;
          dictionary[UnitTypeId.KilogramsForce] = DisplayUnitTypeProxy.DUT_KILOGRAMS_FORCE;
          dictionary[UnitTypeId.TonnesForce] = DisplayUnitTypeProxy.DUT_TONNES_FORCE;
          dictionary[UnitTypeId.PoundsForce] = DisplayUnitTypeProxy.DUT_POUNDS_FORCE;
          dictionary[UnitTypeId.NewtonsPerMeter] = DisplayUnitTypeProxy.DUT_NEWTONS_PER_METER;
          dictionary[UnitTypeId.DekanewtonsPerMeter] = DisplayUnitTypeProxy.DUT_DECANEWTONS_PER_METER;
          dictionary[UnitTypeId.KilonewtonsPerMeter] = DisplayUnitTypeProxy.DUT_KILONEWTONS_PER_METER;
          dictionary[UnitTypeId.MeganewtonsPerMeter] = DisplayUnitTypeProxy.DUT_MEGANEWTONS_PER_METER;
          dictionary[UnitTypeId.KipsPerFoot] = DisplayUnitTypeProxy.DUT_KIPS_PER_FOOT;
          dictionary[UnitTypeId.KilogramsForcePerMeter] = DisplayUnitTypeProxy.DUT_KILOGRAMS_FORCE_PER_METER;
          dictionary[UnitTypeId.TonnesForcePerMeter] = DisplayUnitTypeProxy.DUT_TONNES_FORCE_PER_METER;
          dictionary[UnitTypeId.PoundsForcePerFoot] = DisplayUnitTypeProxy.DUT_POUNDS_FORCE_PER_FOOT;
          dictionary[UnitTypeId.NewtonsPerSquareMeter] = DisplayUnitTypeProxy.DUT_NEWTONS_PER_SQUARE_METER;
          dictionary[UnitTypeId.DekanewtonsPerSquareMeter] = DisplayUnitTypeProxy.DUT_DECANEWTONS_PER_SQUARE_METER;
          dictionary[UnitTypeId.KilonewtonsPerSquareMeter] = DisplayUnitTypeProxy.DUT_KILONEWTONS_PER_SQUARE_METER;
          dictionary[UnitTypeId.MeganewtonsPerSquareMeter] = DisplayUnitTypeProxy.DUT_MEGANEWTONS_PER_SQUARE_METER;
          dictionary[UnitTypeId.KipsPerSquareFoot] = DisplayUnitTypeProxy.DUT_KIPS_PER_SQUARE_FOOT;
          dictionary[UnitTypeId.KilogramsForcePerSquareMeter] = DisplayUnitTypeProxy.DUT_KILOGRAMS_FORCE_PER_SQUARE_METER;
          dictionary[UnitTypeId.TonnesForcePerSquareMeter] = DisplayUnitTypeProxy.DUT_TONNES_FORCE_PER_SQUARE_METER;
          dictionary[UnitTypeId.PoundsForcePerSquareFoot] = DisplayUnitTypeProxy.DUT_POUNDS_FORCE_PER_SQUARE_FOOT;
          dictionary[UnitTypeId.NewtonMeters] = DisplayUnitTypeProxy.DUT_NEWTON_METERS;
          dictionary[UnitTypeId.DekanewtonMeters] = DisplayUnitTypeProxy.DUT_DECANEWTON_METERS;
          dictionary[UnitTypeId.KilonewtonMeters] = DisplayUnitTypeProxy.DUT_KILONEWTON_METERS;
          dictionary[UnitTypeId.MeganewtonMeters] = DisplayUnitTypeProxy.DUT_MEGANEWTON_METERS;
          dictionary[UnitTypeId.KipFeet] = DisplayUnitTypeProxy.DUT_KIP_FEET;
          dictionary[UnitTypeId.KilogramForceMeters] = DisplayUnitTypeProxy.DUT_KILOGRAM_FORCE_METERS;
          dictionary[UnitTypeId.TonneForceMeters] = DisplayUnitTypeProxy.DUT_TONNE_FORCE_METERS;
          dictionary[UnitTypeId.PoundForceFeet] = DisplayUnitTypeProxy.DUT_POUND_FORCE_FEET;
          // Compliance-style units (length, area or volume per unit force, and inverse force) are
          // listed here as plain keys, in the same way as the direct force units above.
          dictionary[UnitTypeId.MetersPerKilonewton] = DisplayUnitTypeProxy.DUT_METERS_PER_KILONEWTON;
          dictionary[UnitTypeId.FeetPerKip] = DisplayUnitTypeProxy.DUT_FEET_PER_KIP;
          dictionary[UnitTypeId.SquareMetersPerKilonewton] = DisplayUnitTypeProxy.DUT_SQUARE_METERS_PER_KILONEWTON;
          dictionary[UnitTypeId.SquareFeetPerKip] = DisplayUnitTypeProxy.DUT_SQUARE_FEET_PER_KIP;
          dictionary[UnitTypeId.CubicMetersPerKilonewton] = DisplayUnitTypeProxy.DUT_CUBIC_METERS_PER_KILONEWTON;
          dictionary[UnitTypeId.CubicFeetPerKip] = DisplayUnitTypeProxy.DUT_CUBIC_FEET_PER_KIP;
          dictionary[UnitTypeId.InverseKilonewtons] = DisplayUnitTypeProxy.DUT_INVERSE_KILONEWTONS;
          dictionary[UnitTypeId.InverseKips] = DisplayUnitTypeProxy.DUT_INVERSE_KIPS;
          // The 39_2 in the key name is part of the UnitTypeId member name as written. The proxy
          // names drop the temperature and use DUT_FEET_OF_WATER_PER_100FT and DUT_FEET_OF_WATER.
          dictionary[UnitTypeId.FeetOfWater39_2DegreesFahrenheitPer100Feet] = DisplayUnitTypeProxy.DUT_FEET_OF_WATER_PER_100FT;
          dictionary[UnitTypeId.FeetOfWater39_2DegreesFahrenheit] = DisplayUnitTypeProxy.DUT_FEET_OF_WATER;
          dictionary[UnitTypeId.PascalSeconds] = DisplayUnitTypeProxy.DUT_PASCAL_SECONDS;
          dictionary[UnitTypeId.PoundsMassPerFootSecond] = DisplayUnitTypeProxy.DUT_POUNDS_MASS_PER_FOOT_SECOND;
          dictionary[UnitTypeId.Centipoises] = DisplayUnitTypeProxy.DUT_CENTIPOISES;
          dictionary[UnitTypeId.FeetPerSecond] = DisplayUnitTypeProxy.DUT_FEET_PER_SECOND;
          dictionary[UnitTypeId.KipsPerSquareInch] = DisplayUnitTypeProxy.DUT_KIPS_PER_SQUARE_INCH;
          dictionary[UnitTypeId.KilonewtonsPerCubicMeter] = DisplayUnitTypeProxy.DUT_KILONEWTONS_PER_CUBIC_METER;
          dictionary[UnitTypeId.PoundsForcePerCubicFoot] = DisplayUnitTypeProxy.DUT_POUNDS_FORCE_PER_CUBIC_FOOT;
          dictionary[UnitTypeId.KipsPerCubicInch] = DisplayUnitTypeProxy.DUT_KIPS_PER_CUBIC_INCH;
          // The inverse-temperature keys use InverseDegrees... names, while their proxies are
          // shortened to DUT_INVERSE_FAHRENHEIT and DUT_INVERSE_CELSIUS.
          dictionary[UnitTypeId.InverseDegreesFahrenheit] = DisplayUnitTypeProxy.DUT_INVERSE_FAHRENHEIT;
          dictionary[UnitTypeId.InverseDegreesCelsius] = DisplayUnitTypeProxy.DUT_INVERSE_CELSIUS;
          dictionary[UnitTypeId.NewtonMetersPerMeter] = DisplayUnitTypeProxy.DUT_NEWTON_METERS_PER_METER;
          dictionary[UnitTypeId.DekanewtonMetersPerMeter] = DisplayUnitTypeProxy.DUT_DECANEWTON_METERS_PER_METER;
          dictionary[UnitTypeId.KilonewtonMetersPerMeter] = DisplayUnitTypeProxy.DUT_KILONEWTON_METERS_PER_METER;
          dictionary[UnitTypeId.MeganewtonMetersPerMeter] = DisplayUnitTypeProxy.DUT_MEGANEWTON_METERS_PER_METER;
          dictionary[UnitTypeId.KipFeetPerFoot] = DisplayUnitTypeProxy.DUT_KIP_FEET_PER_FOOT;
          dictionary[UnitTypeId.KilogramForceMetersPerMeter] = DisplayUnitTypeProxy.DUT_KILOGRAM_FORCE_METERS_PER_METER;
          dictionary[UnitTypeId.TonneForceMetersPerMeter] = DisplayUnitTypeProxy.DUT_TONNE_FORCE_METERS_PER_METER;
          dictionary[UnitTypeId.PoundForceFeetPerFoot] = DisplayUnitTypeProxy.DUT_POUND_FORCE_FEET_PER_FOOT;
          dictionary[UnitTypeId.PoundsMassPerFootHour] = DisplayUnitTypeProxy.DUT_POUND_MASS_PER_FOOT_HOUR;
          dictionary[UnitTypeId.KipsPerInch] = DisplayUnitTypeProxy.DUT_KIPS_PER_INCH;
          dictionary[UnitTypeId.KipsPerCubicFoot] = DisplayUnitTypeProxy.DUT_KIPS_PER_CUBIC_FOOT;
          dictionary[UnitTypeId.KipFeetPerDegree] = DisplayUnitTypeProxy.DUT_KIP_FEET_PER_DEGREE;
          dictionary[UnitTypeId.KilonewtonMetersPerDegree] = DisplayUnitTypeProxy.DUT_KILONEWTON_METERS_PER_DEGREE;
          dictionary[UnitTypeId.KipFeetPerDegreePerFoot] = DisplayUnitTypeProxy.DUT_KIP_FEET_PER_DEGREE_PER_FOOT;
          dictionary[UnitTypeId.KilonewtonMetersPerDegreePerMeter] = DisplayUnitTypeProxy.DUT_KILONEWTON_METERS_PER_DEGREE_PER_METER;
          dictionary[UnitTypeId.WattsPerSquareMeterKelvin] = DisplayUnitTypeProxy.DUT_WATTS_PER_SQUARE_METER_KELVIN;
          dictionary[UnitTypeId.BritishThermalUnitsPerHourSquareFootDegreeFahrenheit] = DisplayUnitTypeProxy.DUT_BTUS_PER_HOUR_SQUARE_FOOT_FAHRENHEIT;
          dictionary[UnitTypeId.CubicFeetPerMinuteSquareFoot] = DisplayUnitTypeProxy.DUT_CUBIC_FEET_PER_MINUTE_SQUARE_FOOT;
          dictionary[UnitTypeId.LitersPerSecondSquareMeter] = DisplayUnitTypeProxy.DUT_LITER_PER_SECOND_SQUARE_METER;
          // Ratio and slope display formats begin here: RatioTo10 maps to DUT_X_1_10 and RatioTo12
          // maps to DUT_X_1_12. RatioTo1 is not in this group; it appears later, next to
          // RiseDividedBy120Inches and RiseDividedBy10Feet. The table is not sorted, so check the
          // whole table for a key before adding it, or the new line will silently replace the
          // existing value.
          dictionary[UnitTypeId.RatioTo10] = DisplayUnitTypeProxy.DUT_X_1_10;
          dictionary[UnitTypeId.RatioTo12] = DisplayUnitTypeProxy.DUT_X_1_12;
          dictionary[UnitTypeId.SlopeDegrees] = DisplayUnitTypeProxy.DUT_SLOPE_DEGREES;
          dictionary[UnitTypeId.RiseDividedBy12Inches] = DisplayUnitTypeProxy.DUT_RISE_OVER_12_INCHES;
          dictionary[UnitTypeId.RiseDividedBy1Foot] = DisplayUnitTypeProxy.DUT_RISE_OVER_FOOT;
          dictionary[UnitTypeId.RiseDividedBy1000Millimeters] = DisplayUnitTypeProxy.DUT_RISE_DIV1000_MM;
          dictionary[UnitTypeId.WattsPerCubicFoot] = DisplayUnitTypeProxy.DUT_WATTS_PER_CUBIC_FOOT;
          dictionary[UnitTypeId.WattsPerCubicMeter] = DisplayUnitTypeProxy.DUT_WATTS_PER_CUBIC_METER;
          dictionary[UnitTypeId.BritishThermalUnitsPerHourSquareFoot] = DisplayUnitTypeProxy.DUT_BTUS_PER_HOUR_SQUARE_FOOT;
          dictionary[UnitTypeId.BritishThermalUnitsPerHourCubicFoot] = DisplayUnitTypeProxy.DUT_BTUS_PER_HOUR_CUBIC_FOOT;
          dictionary[UnitTypeId.TonsOfRefrigeration] = DisplayUnitTypeProxy.DUT_TONS_OF_REFRIGERATION;
          dictionary[UnitTypeId.CubicFeetPerMinuteCubicFoot] = DisplayUnitTypeProxy.DUT_CUBIC_FEET_PER_MINUTE_PER_CUBIC_FOOT;
          dictionary[UnitTypeId.LitersPerSecondCubicMeter] = DisplayUnitTypeProxy.DUT_LITERS_PER_SECOND_PER_CUBIC_METER;
          dictionary[UnitTypeId.CubicFeetPerMinuteTonOfRefrigeration] = DisplayUnitTypeProxy.DUT_CUBIC_FEET_PER_MINUTE_PER_TON_OF_REFRIGERATION;
          dictionary[UnitTypeId.LitersPerSecondKilowatt] = DisplayUnitTypeProxy.DUT_LITER_PER_SECOND_PER_KILOWATT;
          dictionary[UnitTypeId.SquareFeetPerTonOfRefrigeration] = DisplayUnitTypeProxy.DUT_SQUARE_FEET_PER_TON_OF_REFRIGERATION;
          dictionary[UnitTypeId.SquareMetersPerKilowatt] = DisplayUnitTypeProxy.DUT_SQUARE_METERS_PER_KILOWATT;
          // Currency is mapped like any physical unit, as a plain key-to-proxy pair with no
          // special handling in this getter.
          dictionary[UnitTypeId.Currency] = DisplayUnitTypeProxy.DUT_CURRENCY;
          dictionary[UnitTypeId.LumensPerWatt] = DisplayUnitTypeProxy.DUT_LUMENS_PER_WATT;
          dictionary[UnitTypeId.SquareFeetPer1000BritishThermalUnitsPerHour] = DisplayUnitTypeProxy.DUT_SQUARE_FEET_PER_1000BTUS_PER_HOUR;
          dictionary[UnitTypeId.KilonewtonsPerSquareCentimeter] = DisplayUnitTypeProxy.DUT_KILONEWTONS_PER_SQUARE_CENTIMETER;
          dictionary[UnitTypeId.NewtonsPerSquareMillimeter] = DisplayUnitTypeProxy.DUT_NEWTONS_PER_SQUARE_MILLIMETER;
          dictionary[UnitTypeId.KilonewtonsPerSquareMillimeter] = DisplayUnitTypeProxy.DUT_KILONEWTONS_PER_SQUARE_MILLIMETER;
          dictionary[UnitTypeId.RiseDividedBy120Inches] = DisplayUnitTypeProxy.DUT_RISE_OVER120_INCHES;
          dictionary[UnitTypeId.RatioTo1] = DisplayUnitTypeProxy.DUT_X_1_1;
          dictionary[UnitTypeId.RiseDividedBy10Feet] = DisplayUnitTypeProxy.DUT_RISE_OVER10_FEET;
          // The key and proxy names do not line up word for word.
          // HourSquareFootDegreesFahrenheitPerBritishThermalUnit maps to
          // DUT_FAHRENHEIT_HOUR_SQUARE_FOOT_PER_BTU, and the next line pairs
          // SquareMeterKelvinsPerWatt with DUT_CELSIUS_SQUARE_METER_PER_WATT. Pair entries by the
          // line, not by the words in the names.
          dictionary[UnitTypeId.HourSquareFootDegreesFahrenheitPerBritishThermalUnit] = DisplayUnitTypeProxy.DUT_FAHRENHEIT_HOUR_SQUARE_FOOT_PER_BTU;
          dictionary[UnitTypeId.SquareMeterKelvinsPerWatt] = DisplayUnitTypeProxy.DUT_CELSIUS_SQUARE_METER_PER_WATT;
          dictionary[UnitTypeId.BritishThermalUnitsPerDegreeFahrenheit] = DisplayUnitTypeProxy.DUT_BTUS_PER_FAHRENHEIT;
          dictionary[UnitTypeId.JoulesPerKelvin] = DisplayUnitTypeProxy.DUT_JOULES_PER_KELVIN;
          dictionary[UnitTypeId.KilojoulesPerKelvin] = DisplayUnitTypeProxy.DUT_KILOJOULES_PER_KELVIN;
          // Mass, acceleration, section-property powers (fourth and sixth), area per length and
          // mass per length follow. Each is a direct one-line pair.
          dictionary[UnitTypeId.Kilograms] = DisplayUnitTypeProxy.DUT_KILOGRAMS;
          dictionary[UnitTypeId.Tonnes] = DisplayUnitTypeProxy.DUT_TONNES;
          dictionary[UnitTypeId.PoundsMass] = DisplayUnitTypeProxy.DUT_POUND_MASS;
          dictionary[UnitTypeId.MetersPerSecondSquared] = DisplayUnitTypeProxy.DUT_METERS_PER_SECOND_SQUARED;
          dictionary[UnitTypeId.KilometersPerSecondSquared] = DisplayUnitTypeProxy.DUT_KILOMETERS_PER_SECOND_SQUARED;
          dictionary[UnitTypeId.InchesPerSecondSquared] = DisplayUnitTypeProxy.DUT_INCHES_PER_SECOND_SQUARED;
          dictionary[UnitTypeId.FeetPerSecondSquared] = DisplayUnitTypeProxy.DUT_FEET_PER_SECOND_SQUARED;
          dictionary[UnitTypeId.MilesPerSecondSquared] = DisplayUnitTypeProxy.DUT_MILES_PER_SECOND_SQUARED;
          dictionary[UnitTypeId.FeetToTheFourthPower] = DisplayUnitTypeProxy.DUT_FEET_TO_THE_FOURTH_POWER;
          dictionary[UnitTypeId.InchesToTheFourthPower] = DisplayUnitTypeProxy.DUT_INCHES_TO_THE_FOURTH_POWER;
          dictionary[UnitTypeId.MillimetersToTheFourthPower] = DisplayUnitTypeProxy.DUT_MILLIMETERS_TO_THE_FOURTH_POWER;
          dictionary[UnitTypeId.CentimetersToTheFourthPower] = DisplayUnitTypeProxy.DUT_CENTIMETERS_TO_THE_FOURTH_POWER;
          dictionary[UnitTypeId.MetersToTheFourthPower] = DisplayUnitTypeProxy.DUT_METERS_TO_THE_FOURTH_POWER;
          dictionary[UnitTypeId.FeetToTheSixthPower] = DisplayUnitTypeProxy.DUT_FEET_TO_THE_SIXTH_POWER;
          dictionary[UnitTypeId.InchesToTheSixthPower] = DisplayUnitTypeProxy.DUT_INCHES_TO_THE_SIXTH_POWER;
          dictionary[UnitTypeId.MillimetersToTheSixthPower] = DisplayUnitTypeProxy.DUT_MILLIMETERS_TO_THE_SIXTH_POWER;
          dictionary[UnitTypeId.CentimetersToTheSixthPower] = DisplayUnitTypeProxy.DUT_CENTIMETERS_TO_THE_SIXTH_POWER;
          dictionary[UnitTypeId.MetersToTheSixthPower] = DisplayUnitTypeProxy.DUT_METERS_TO_THE_SIXTH_POWER;
          dictionary[UnitTypeId.SquareFeetPerFoot] = DisplayUnitTypeProxy.DUT_SQUARE_FEET_PER_FOOT;
          dictionary[UnitTypeId.SquareInchesPerFoot] = DisplayUnitTypeProxy.DUT_SQUARE_INCHES_PER_FOOT;
          dictionary[UnitTypeId.SquareMillimetersPerMeter] = DisplayUnitTypeProxy.DUT_SQUARE_MILLIMETERS_PER_METER;
          dictionary[UnitTypeId.SquareCentimetersPerMeter] = DisplayUnitTypeProxy.DUT_SQUARE_CENTIMETERS_PER_METER;
          dictionary[UnitTypeId.SquareMetersPerMeter] = DisplayUnitTypeProxy.DUT_SQUARE_METERS_PER_METER;
          dictionary[UnitTypeId.KilogramsPerMeter] = DisplayUnitTypeProxy.DUT_KILOGRAMS_PER_METER;
          dictionary[UnitTypeId.PoundsMassPerFoot] = DisplayUnitTypeProxy.DUT_POUNDS_MASS_PER_FOOT;
          dictionary[UnitTypeId.Radians] = DisplayUnitTypeProxy.DUT_RADIANS;
          // Gradians maps to DUT_GRADS, which is another case where the proxy name is shorter than
          // the UnitTypeId name.
          dictionary[UnitTypeId.Gradians] = DisplayUnitTypeProxy.DUT_GRADS;
          dictionary[UnitTypeId.RadiansPerSecond] = DisplayUnitTypeProxy.DUT_RADIANS_PER_SECOND;
          // Time units and the speed units after them are ordinary entries. A time identifier with
          // no line here, such as one for days, would find no entry.
          dictionary[UnitTypeId.Milliseconds] = DisplayUnitTypeProxy.DUT_MILLISECONDS;
          dictionary[UnitTypeId.Seconds] = DisplayUnitTypeProxy.DUT_SECONDS;
          dictionary[UnitTypeId.Minutes] = DisplayUnitTypeProxy.DUT_MINUTES;
          dictionary[UnitTypeId.Hours] = DisplayUnitTypeProxy.DUT_HOURS;
          dictionary[UnitTypeId.KilometersPerHour] = DisplayUnitTypeProxy.DUT_KILOMETERS_PER_HOUR;
          dictionary[UnitTypeId.MilesPerHour] = DisplayUnitTypeProxy.DUT_MILES_PER_HOUR;
          dictionary[UnitTypeId.Kilojoules] = DisplayUnitTypeProxy.DUT_KILOJOULES;
          dictionary[UnitTypeId.KilogramsPerSquareMeter] = DisplayUnitTypeProxy.DUT_KILOGRAMS_PER_SQUARE_METER;
          dictionary[UnitTypeId.PoundsMassPerSquareFoot] = DisplayUnitTypeProxy.DUT_POUNDS_MASS_PER_SQUARE_FOOT;
          dictionary[UnitTypeId.WattsPerMeterKelvin] = DisplayUnitTypeProxy.DUT_WATTS_PER_METER_KELVIN;
          dictionary[UnitTypeId.JoulesPerGramDegreeCelsius] = DisplayUnitTypeProxy.DUT_JOULES_PER_GRAM_CELSIUS;
          dictionary[UnitTypeId.JoulesPerGram] = DisplayUnitTypeProxy.DUT_JOULES_PER_GRAM;
          // The key says SquareMeter while the proxy says SQUARED_METER. Match on the exact
          // identifier when looking up this pair.
          dictionary[UnitTypeId.NanogramsPerPascalSecondSquareMeter] = DisplayUnitTypeProxy.DUT_NANOGRAMS_PER_PASCAL_SECOND_SQUARED_METER;
          dictionary[UnitTypeId.OhmMeters] = DisplayUnitTypeProxy.DUT_OHM_METERS;
          dictionary[UnitTypeId.BritishThermalUnitsPerHourFootDegreeFahrenheit] = DisplayUnitTypeProxy.DUT_BTUS_PER_HOUR_FOOT_FAHRENHEIT;
          dictionary[UnitTypeId.BritishThermalUnitsPerPoundDegreeFahrenheit] = DisplayUnitTypeProxy.DUT_BTUS_PER_POUND_FAHRENHEIT;
          dictionary[UnitTypeId.BritishThermalUnitsPerPound] = DisplayUnitTypeProxy.DUT_BTUS_PER_POUND;
          dictionary[UnitTypeId.GrainsPerHourSquareFootInchMercury] = DisplayUnitTypeProxy.DUT_GRAINS_PER_HOUR_SQUARE_FOOT_INCH_OF_MERCURY;
          // PerMille and Decimeters come after the thermal and moisture units rather than beside
          // percentage and the other lengths. Their position has no effect on lookup.
          dictionary[UnitTypeId.PerMille] = DisplayUnitTypeProxy.DUT_PER_MILLE;
          dictionary[UnitTypeId.Decimeters] = DisplayUnitTypeProxy.DUT_DECIMETERS;
          dictionary[UnitTypeId.JoulesPerKilogramDegreeCelsius] = DisplayUnitTypeProxy.DUT_JOULES_PER_KILOGRAM_CELSIUS;
          dictionary[UnitTypeId.MicrometersPerMeterDegreeCelsius] = DisplayUnitTypeProxy.DUT_MICROMETERS_PER_METER_CELSIUS;
          dictionary[UnitTypeId.MicroinchesPerInchDegreeFahrenheit] = DisplayUnitTypeProxy.DUT_MICROINCHES_PER_INCH_FAHRENHEIT;
          // The key prefix UsTonnes maps to proxies named DUT_TON_MASS and DUT_TON_FORCE, without
          // the US prefix. These are different keys from Tonnes and TonnesForce, which map to
          // DUT_TONNES and DUT_TONNES_FORCE.
          dictionary[UnitTypeId.UsTonnesMass] = DisplayUnitTypeProxy.DUT_TON_MASS;
          dictionary[UnitTypeId.UsTonnesForce] = DisplayUnitTypeProxy.DUT_TON_FORCE;
          // This is the last entry. A new unit pair must be added before the field assignment
          // below, or it will not be part of the cached table. Once the cache exists, the build
          // block never runs again.
          dictionary[UnitTypeId.LitersPerMinute] = DisplayUnitTypeProxy.DUT_LITERS_PER_MINUTE;
          // The field is assigned only after every entry has been added. A later read that finds
          // the field non-null therefore gets the complete table.
          _forgeDisplayUnits = dictionary;
        }
        // On the first call this returns the newly built table, and on later calls the cached one.
        // It is the same dictionary instance each time, so any change a caller makes to it is seen
        // by every later reader of the property.
        return dictionary;
      }
    }
  }
}
