/*
 * Translates the program's own DisplayUnitTypeProxy values into Revit ForgeTypeId unit identifiers
 * through one static lookup table on the ForgeConverter partial class. The DisplayUnits property
 * builds the table the first time it is read and stores it in the _displayUnits field. Every later
 * read returns that same dictionary, so the entries are fixed for the life of the process. Other
 * members of the class index it with a proxy value to get the UnitTypeId identifier that Revit
 * calls taking a ForgeTypeId expect. No numeric value is converted here; the table only pairs one
 * unit naming scheme with the other.
 */
using Autodesk.Revit.DB;
using System.Collections.Generic;
using ZALLATRA.Logic.Model.RevitProxy;

namespace ZALLATRA.Revit.Logic.Parameters
{
    public partial class ForgeConverter
    {
        /// <summary>
        /// The property is private and static, so one table serves every ForgeConverter instance
        /// and every partial file of the class, and nothing outside the class can read it. Only the
        /// first read pays for building the table; later reads cost one null check. A proxy value
        /// that is not assigned below has no entry. A lookup through the indexer then throws
        /// KeyNotFoundException, while TryGetValue returns false, so callers must expect that
        /// absence.
        /// </summary>
        private static Dictionary<DisplayUnitTypeProxy, ForgeTypeId> DisplayUnits 
        {
            get
            {
                // This null test makes the build lazy: the UnitTypeId properties are read only
                // when the table is first needed, not when the class loads. Once the field holds a
                // dictionary, the whole block is skipped, so entries are never rebuilt or
                // refreshed during the process.
                if (_displayUnits is null)
                {
                    // The dictionary compares enum keys with the default equality comparer, that
                    // is, by the proxy's underlying value. It starts empty and is filled by the
                    // assignments that follow. They use the indexer rather than Add, so a key
                    // written twice keeps its last value instead of throwing ArgumentException.
                    _displayUnits = new Dictionary<DisplayUnitTypeProxy, ForgeTypeId>();
                    // Metric lengths pair with identically named identifiers. For example,
                    // DisplayUnits[DisplayUnitTypeProxy.DUT_MILLIMETERS] yields
                    // UnitTypeId.Millimeters, a ForgeTypeId that can be handed to Revit calls such
                    // as UnitUtils.ConvertToInternalUnits.
                    _displayUnits[DisplayUnitTypeProxy.DUT_METERS] = UnitTypeId.Meters;
                    _displayUnits[DisplayUnitTypeProxy.DUT_CENTIMETERS] = UnitTypeId.Centimeters;
                    _displayUnits[DisplayUnitTypeProxy.DUT_MILLIMETERS] = UnitTypeId.Millimeters;
                    // The proxy names carry a DECIMAL word that the Revit identifiers drop:
                    // DUT_DECIMAL_FEET becomes Feet, and DUT_DECIMAL_INCHES becomes Inches. The
                    // fractional forms map to their own identifiers, so decimal and fractional
                    // display of the same length stay separate keys with separate targets.
                    _displayUnits[DisplayUnitTypeProxy.DUT_DECIMAL_FEET] = UnitTypeId.Feet;
                    _displayUnits[DisplayUnitTypeProxy.DUT_FEET_FRACTIONAL_INCHES] = UnitTypeId.FeetFractionalInches;
                    _displayUnits[DisplayUnitTypeProxy.DUT_FRACTIONAL_INCHES] = UnitTypeId.FractionalInches;
                    _displayUnits[DisplayUnitTypeProxy.DUT_DECIMAL_INCHES] = UnitTypeId.Inches;
                    // Land areas go to Acres and Hectares; the smaller area units are assigned
                    // further down. Grouping does not matter to the dictionary, since assignment
                    // order has no effect on lookup.
                    _displayUnits[DisplayUnitTypeProxy.DUT_ACRES] = UnitTypeId.Acres;
                    _displayUnits[DisplayUnitTypeProxy.DUT_HECTARES] = UnitTypeId.Hectares;
                    // MetersCentimeters is a compound display of one length in two units, kept
                    // distinct from plain Meters and plain Centimeters.
                    _displayUnits[DisplayUnitTypeProxy.DUT_METERS_CENTIMETERS] = UnitTypeId.MetersCentimeters;
                    _displayUnits[DisplayUnitTypeProxy.DUT_CUBIC_YARDS] = UnitTypeId.CubicYards;
                    _displayUnits[DisplayUnitTypeProxy.DUT_SQUARE_FEET] = UnitTypeId.SquareFeet;
                    _displayUnits[DisplayUnitTypeProxy.DUT_SQUARE_METERS] = UnitTypeId.SquareMeters;
                    _displayUnits[DisplayUnitTypeProxy.DUT_CUBIC_FEET] = UnitTypeId.CubicFeet;
                    _displayUnits[DisplayUnitTypeProxy.DUT_CUBIC_METERS] = UnitTypeId.CubicMeters;
                    // DUT_DECIMAL_DEGREES loses its DECIMAL word and becomes Degrees, and
                    // DegreesMinutes is the separate two-part form. SlopeDegrees, assigned with
                    // the slope formats below, is a different identifier again, so angle and slope
                    // in degrees are not interchangeable keys.
                    _displayUnits[DisplayUnitTypeProxy.DUT_DECIMAL_DEGREES] = UnitTypeId.Degrees;
                    _displayUnits[DisplayUnitTypeProxy.DUT_DEGREES_AND_MINUTES] = UnitTypeId.DegreesMinutes;
                    // General, Fixed and Percentage carry no physical dimension; they still need
                    // entries so that unitless proxy values find a ForgeTypeId like every other
                    // value.
                    _displayUnits[DisplayUnitTypeProxy.DUT_GENERAL] = UnitTypeId.General;
                    _displayUnits[DisplayUnitTypeProxy.DUT_FIXED] = UnitTypeId.Fixed;
                    _displayUnits[DisplayUnitTypeProxy.DUT_PERCENTAGE] = UnitTypeId.Percentage;
                    _displayUnits[DisplayUnitTypeProxy.DUT_SQUARE_INCHES] = UnitTypeId.SquareInches;
                    _displayUnits[DisplayUnitTypeProxy.DUT_SQUARE_CENTIMETERS] = UnitTypeId.SquareCentimeters;
                    _displayUnits[DisplayUnitTypeProxy.DUT_SQUARE_MILLIMETERS] = UnitTypeId.SquareMillimeters;
                    _displayUnits[DisplayUnitTypeProxy.DUT_CUBIC_INCHES] = UnitTypeId.CubicInches;
                    _displayUnits[DisplayUnitTypeProxy.DUT_CUBIC_CENTIMETERS] = UnitTypeId.CubicCentimeters;
                    _displayUnits[DisplayUnitTypeProxy.DUT_CUBIC_MILLIMETERS] = UnitTypeId.CubicMillimeters;
                    // Word order can differ between the schemes: DUT_GALLONS_US maps to UsGallons,
                    // and DUT_GALLONS_US_PER_MINUTE and DUT_GALLONS_US_PER_HOUR follow the same
                    // pattern further down.
                    _displayUnits[DisplayUnitTypeProxy.DUT_LITERS] = UnitTypeId.Liters;
                    _displayUnits[DisplayUnitTypeProxy.DUT_GALLONS_US] = UnitTypeId.UsGallons;
                    // Densities are paired by name, with the mass units keeping MASS in both
                    // schemes, for instance PoundsMassPerCubicFoot.
                    _displayUnits[DisplayUnitTypeProxy.DUT_KILOGRAMS_PER_CUBIC_METER] = UnitTypeId.KilogramsPerCubicMeter;
                    _displayUnits[DisplayUnitTypeProxy.DUT_POUNDS_MASS_PER_CUBIC_FOOT] = UnitTypeId.PoundsMassPerCubicFoot;
                    _displayUnits[DisplayUnitTypeProxy.DUT_POUNDS_MASS_PER_CUBIC_INCH] = UnitTypeId.PoundsMassPerCubicInch;
                    // Energy units follow; Kilojoules, which belongs with Joules, is assigned much
                    // further down.
                    _displayUnits[DisplayUnitTypeProxy.DUT_BRITISH_THERMAL_UNITS] = UnitTypeId.BritishThermalUnits;
                    _displayUnits[DisplayUnitTypeProxy.DUT_CALORIES] = UnitTypeId.Calories;
                    _displayUnits[DisplayUnitTypeProxy.DUT_KILOCALORIES] = UnitTypeId.Kilocalories;
                    _displayUnits[DisplayUnitTypeProxy.DUT_JOULES] = UnitTypeId.Joules;
                    _displayUnits[DisplayUnitTypeProxy.DUT_KILOWATT_HOURS] = UnitTypeId.KilowattHours;
                    _displayUnits[DisplayUnitTypeProxy.DUT_THERMS] = UnitTypeId.Therms;
                    // The identifier names a 60 degrees Fahrenheit reference temperature that the
                    // proxy name DUT_INCHES_OF_WATER_PER_100FT leaves out. DUT_INCHES_OF_WATER,
                    // below, maps to the matching identifier without the per-100-feet part.
                    _displayUnits[DisplayUnitTypeProxy.DUT_INCHES_OF_WATER_PER_100FT] = UnitTypeId.InchesOfWater60DegreesFahrenheitPer100Feet;
                    _displayUnits[DisplayUnitTypeProxy.DUT_PASCALS_PER_METER] = UnitTypeId.PascalsPerMeter;
                    // Power and heat-flow units follow. The British thermal unit rates per second
                    // and per hour are distinct identifiers, not scaled forms of one another.
                    _displayUnits[DisplayUnitTypeProxy.DUT_WATTS] = UnitTypeId.Watts;
                    _displayUnits[DisplayUnitTypeProxy.DUT_KILOWATTS] = UnitTypeId.Kilowatts;
                    _displayUnits[DisplayUnitTypeProxy.DUT_BRITISH_THERMAL_UNITS_PER_SECOND] = UnitTypeId.BritishThermalUnitsPerSecond;
                    _displayUnits[DisplayUnitTypeProxy.DUT_BRITISH_THERMAL_UNITS_PER_HOUR] = UnitTypeId.BritishThermalUnitsPerHour;
                    _displayUnits[DisplayUnitTypeProxy.DUT_CALORIES_PER_SECOND] = UnitTypeId.CaloriesPerSecond;
                    _displayUnits[DisplayUnitTypeProxy.DUT_KILOCALORIES_PER_SECOND] = UnitTypeId.KilocaloriesPerSecond;
                    _displayUnits[DisplayUnitTypeProxy.DUT_WATTS_PER_SQUARE_FOOT] = UnitTypeId.WattsPerSquareFoot;
                    _displayUnits[DisplayUnitTypeProxy.DUT_WATTS_PER_SQUARE_METER] = UnitTypeId.WattsPerSquareMeter;
                    _displayUnits[DisplayUnitTypeProxy.DUT_INCHES_OF_WATER] = UnitTypeId.InchesOfWater60DegreesFahrenheit;
                    // Pressures are paired by name, except the mercury entry, whose identifier
                    // adds the 32 degrees Fahrenheit reference that DUT_INCHES_OF_MERCURY omits.
                    // DUT_MILLIMETERS_OF_MERCURY maps to an identifier with no temperature in its
                    // name.
                    _displayUnits[DisplayUnitTypeProxy.DUT_PASCALS] = UnitTypeId.Pascals;
                    _displayUnits[DisplayUnitTypeProxy.DUT_KILOPASCALS] = UnitTypeId.Kilopascals;
                    _displayUnits[DisplayUnitTypeProxy.DUT_MEGAPASCALS] = UnitTypeId.Megapascals;
                    _displayUnits[DisplayUnitTypeProxy.DUT_POUNDS_FORCE_PER_SQUARE_INCH] = UnitTypeId.PoundsForcePerSquareInch;
                    _displayUnits[DisplayUnitTypeProxy.DUT_INCHES_OF_MERCURY] = UnitTypeId.InchesOfMercury32DegreesFahrenheit;
                    _displayUnits[DisplayUnitTypeProxy.DUT_MILLIMETERS_OF_MERCURY] = UnitTypeId.MillimetersOfMercury;
                    _displayUnits[DisplayUnitTypeProxy.DUT_ATMOSPHERES] = UnitTypeId.Atmospheres;
                    _displayUnits[DisplayUnitTypeProxy.DUT_BARS] = UnitTypeId.Bars;
                    // The four temperature scales map to four distinct identifiers. Offset or
                    // scale between them is left to whatever Revit call later receives the
                    // ForgeTypeId.
                    _displayUnits[DisplayUnitTypeProxy.DUT_FAHRENHEIT] = UnitTypeId.Fahrenheit;
                    _displayUnits[DisplayUnitTypeProxy.DUT_CELSIUS] = UnitTypeId.Celsius;
                    _displayUnits[DisplayUnitTypeProxy.DUT_KELVIN] = UnitTypeId.Kelvin;
                    _displayUnits[DisplayUnitTypeProxy.DUT_RANKINE] = UnitTypeId.Rankine;
                    // Velocity and volumetric flow come next; for example
                    // DUT_CUBIC_METERS_PER_HOUR yields UnitTypeId.CubicMetersPerHour.
                    _displayUnits[DisplayUnitTypeProxy.DUT_FEET_PER_MINUTE] = UnitTypeId.FeetPerMinute;
                    _displayUnits[DisplayUnitTypeProxy.DUT_METERS_PER_SECOND] = UnitTypeId.MetersPerSecond;
                    _displayUnits[DisplayUnitTypeProxy.DUT_CENTIMETERS_PER_MINUTE] = UnitTypeId.CentimetersPerMinute;
                    _displayUnits[DisplayUnitTypeProxy.DUT_CUBIC_FEET_PER_MINUTE] = UnitTypeId.CubicFeetPerMinute;
                    _displayUnits[DisplayUnitTypeProxy.DUT_LITERS_PER_SECOND] = UnitTypeId.LitersPerSecond;
                    _displayUnits[DisplayUnitTypeProxy.DUT_CUBIC_METERS_PER_SECOND] = UnitTypeId.CubicMetersPerSecond;
                    _displayUnits[DisplayUnitTypeProxy.DUT_CUBIC_METERS_PER_HOUR] = UnitTypeId.CubicMetersPerHour;
                    _displayUnits[DisplayUnitTypeProxy.DUT_GALLONS_US_PER_MINUTE] = UnitTypeId.UsGallonsPerMinute;
                    _displayUnits[DisplayUnitTypeProxy.DUT_GALLONS_US_PER_HOUR] = UnitTypeId.UsGallonsPerHour;
                    // Electrical current and potential pair plainly by name, each with base, kilo
                    // and milli forms.
                    _displayUnits[DisplayUnitTypeProxy.DUT_AMPERES] = UnitTypeId.Amperes;
                    _displayUnits[DisplayUnitTypeProxy.DUT_KILOAMPERES] = UnitTypeId.Kiloamperes;
                    _displayUnits[DisplayUnitTypeProxy.DUT_MILLIAMPERES] = UnitTypeId.Milliamperes;
                    _displayUnits[DisplayUnitTypeProxy.DUT_VOLTS] = UnitTypeId.Volts;
                    _displayUnits[DisplayUnitTypeProxy.DUT_KILOVOLTS] = UnitTypeId.Kilovolts;
                    _displayUnits[DisplayUnitTypeProxy.DUT_MILLIVOLTS] = UnitTypeId.Millivolts;
                    // DUT_HERTZ and DUT_CYCLES_PER_SECOND stay separate keys with separate
                    // identifiers, although both name a rate per second, so a caller holding
                    // either proxy value finds an entry.
                    _displayUnits[DisplayUnitTypeProxy.DUT_HERTZ] = UnitTypeId.Hertz;
                    _displayUnits[DisplayUnitTypeProxy.DUT_CYCLES_PER_SECOND] = UnitTypeId.CyclesPerSecond;
                    // Lighting units pair by name; DUT_LUMENS_PER_WATT is assigned later with the
                    // currency entry.
                    _displayUnits[DisplayUnitTypeProxy.DUT_LUX] = UnitTypeId.Lux;
                    _displayUnits[DisplayUnitTypeProxy.DUT_FOOTCANDLES] = UnitTypeId.Footcandles;
                    _displayUnits[DisplayUnitTypeProxy.DUT_FOOTLAMBERTS] = UnitTypeId.Footlamberts;
                    _displayUnits[DisplayUnitTypeProxy.DUT_CANDELAS_PER_SQUARE_METER] = UnitTypeId.CandelasPerSquareMeter;
                    _displayUnits[DisplayUnitTypeProxy.DUT_CANDELAS] = UnitTypeId.Candelas;
                    _displayUnits[DisplayUnitTypeProxy.DUT_LUMENS] = UnitTypeId.Lumens;
                    // Apparent power and horsepower complete the electrical and mechanical power
                    // group begun with Watts and Kilowatts.
                    _displayUnits[DisplayUnitTypeProxy.DUT_VOLT_AMPERES] = UnitTypeId.VoltAmperes;
                    _displayUnits[DisplayUnitTypeProxy.DUT_KILOVOLT_AMPERES] = UnitTypeId.KilovoltAmperes;
                    _displayUnits[DisplayUnitTypeProxy.DUT_HORSEPOWER] = UnitTypeId.Horsepower;
                    // The spelling changes here: the proxy uses DECANEWTONS while the identifier
                    // uses Dekanewtons, and every decanewton-based entry below follows that rule.
                    // DUT_DEKANEWTON_METERS_PER_METER is the one proxy name already spelled with a
                    // K.
                    _displayUnits[DisplayUnitTypeProxy.DUT_NEWTONS] = UnitTypeId.Newtons;
                    _displayUnits[DisplayUnitTypeProxy.DUT_DECANEWTONS] = UnitTypeId.Dekanewtons;
                    _displayUnits[DisplayUnitTypeProxy.DUT_KILONEWTONS] = UnitTypeId.Kilonewtons;
                    _displayUnits[DisplayUnitTypeProxy.DUT_MEGANEWTONS] = UnitTypeId.Meganewtons;
                    _displayUnits[DisplayUnitTypeProxy.DUT_KIPS] = UnitTypeId.Kips;
                    _displayUnits[DisplayUnitTypeProxy.DUT_KILOGRAMS_FORCE] = UnitTypeId.KilogramsForce;
                    _displayUnits[DisplayUnitTypeProxy.DUT_TONNES_FORCE] = UnitTypeId.TonnesForce;
                    _displayUnits[DisplayUnitTypeProxy.DUT_POUNDS_FORCE] = UnitTypeId.PoundsForce;
                    // Linear forces, that is force per length, mirror the plain force list above,
                    // unit for unit, in the same order.
                    _displayUnits[DisplayUnitTypeProxy.DUT_NEWTONS_PER_METER] = UnitTypeId.NewtonsPerMeter;
                    _displayUnits[DisplayUnitTypeProxy.DUT_DECANEWTONS_PER_METER] = UnitTypeId.DekanewtonsPerMeter;
                    _displayUnits[DisplayUnitTypeProxy.DUT_KILONEWTONS_PER_METER] = UnitTypeId.KilonewtonsPerMeter;
                    _displayUnits[DisplayUnitTypeProxy.DUT_MEGANEWTONS_PER_METER] = UnitTypeId.MeganewtonsPerMeter;
                    _displayUnits[DisplayUnitTypeProxy.DUT_KIPS_PER_FOOT] = UnitTypeId.KipsPerFoot;
                    _displayUnits[DisplayUnitTypeProxy.DUT_KILOGRAMS_FORCE_PER_METER] = UnitTypeId.KilogramsForcePerMeter;
                    _displayUnits[DisplayUnitTypeProxy.DUT_TONNES_FORCE_PER_METER] = UnitTypeId.TonnesForcePerMeter;
                    _displayUnits[DisplayUnitTypeProxy.DUT_POUNDS_FORCE_PER_FOOT] = UnitTypeId.PoundsForcePerFoot;
                    // Area loads, force per square meter or square foot, again mirror the force
                    // list, with one entry per force unit.
                    _displayUnits[DisplayUnitTypeProxy.DUT_NEWTONS_PER_SQUARE_METER] = UnitTypeId.NewtonsPerSquareMeter;
                    _displayUnits[DisplayUnitTypeProxy.DUT_DECANEWTONS_PER_SQUARE_METER] = UnitTypeId.DekanewtonsPerSquareMeter;
                    _displayUnits[DisplayUnitTypeProxy.DUT_KILONEWTONS_PER_SQUARE_METER] = UnitTypeId.KilonewtonsPerSquareMeter;
                    _displayUnits[DisplayUnitTypeProxy.DUT_MEGANEWTONS_PER_SQUARE_METER] = UnitTypeId.MeganewtonsPerSquareMeter;
                    _displayUnits[DisplayUnitTypeProxy.DUT_KIPS_PER_SQUARE_FOOT] = UnitTypeId.KipsPerSquareFoot;
                    _displayUnits[DisplayUnitTypeProxy.DUT_KILOGRAMS_FORCE_PER_SQUARE_METER] = UnitTypeId.KilogramsForcePerSquareMeter;
                    _displayUnits[DisplayUnitTypeProxy.DUT_TONNES_FORCE_PER_SQUARE_METER] = UnitTypeId.TonnesForcePerSquareMeter;
                    _displayUnits[DisplayUnitTypeProxy.DUT_POUNDS_FORCE_PER_SQUARE_FOOT] = UnitTypeId.PoundsForcePerSquareFoot;
                    // Moments, force times length, follow the same pattern. The proxy names put
                    // METERS after the force unit, as in DUT_KILONEWTON_METERS, and the
                    // identifiers do the same.
                    _displayUnits[DisplayUnitTypeProxy.DUT_NEWTON_METERS] = UnitTypeId.NewtonMeters;
                    _displayUnits[DisplayUnitTypeProxy.DUT_DECANEWTON_METERS] = UnitTypeId.DekanewtonMeters;
                    _displayUnits[DisplayUnitTypeProxy.DUT_KILONEWTON_METERS] = UnitTypeId.KilonewtonMeters;
                    _displayUnits[DisplayUnitTypeProxy.DUT_MEGANEWTON_METERS] = UnitTypeId.MeganewtonMeters;
                    _displayUnits[DisplayUnitTypeProxy.DUT_KIP_FEET] = UnitTypeId.KipFeet;
                    _displayUnits[DisplayUnitTypeProxy.DUT_KILOGRAM_FORCE_METERS] = UnitTypeId.KilogramForceMeters;
                    _displayUnits[DisplayUnitTypeProxy.DUT_TONNE_FORCE_METERS] = UnitTypeId.TonneForceMeters;
                    _displayUnits[DisplayUnitTypeProxy.DUT_POUND_FORCE_FEET] = UnitTypeId.PoundForceFeet;
                    // These are flexibility units, length, area or volume per unit force, in
                    // matched metric and imperial pairs.
                    _displayUnits[DisplayUnitTypeProxy.DUT_METERS_PER_KILONEWTON] = UnitTypeId.MetersPerKilonewton;
                    _displayUnits[DisplayUnitTypeProxy.DUT_FEET_PER_KIP] = UnitTypeId.FeetPerKip;
                    _displayUnits[DisplayUnitTypeProxy.DUT_SQUARE_METERS_PER_KILONEWTON] = UnitTypeId.SquareMetersPerKilonewton;
                    _displayUnits[DisplayUnitTypeProxy.DUT_SQUARE_FEET_PER_KIP] = UnitTypeId.SquareFeetPerKip;
                    _displayUnits[DisplayUnitTypeProxy.DUT_CUBIC_METERS_PER_KILONEWTON] = UnitTypeId.CubicMetersPerKilonewton;
                    _displayUnits[DisplayUnitTypeProxy.DUT_CUBIC_FEET_PER_KIP] = UnitTypeId.CubicFeetPerKip;
                    // INV in the proxy name is spelled out as Inverse in the identifier, as with
                    // InverseKilonewtons and InverseKips.
                    _displayUnits[DisplayUnitTypeProxy.DUT_INV_KILONEWTONS] = UnitTypeId.InverseKilonewtons;
                    _displayUnits[DisplayUnitTypeProxy.DUT_INV_KIPS] = UnitTypeId.InverseKips;
                    // The proxy name writes the reference temperature 39.2 as 39_2, and the
                    // identifier keeps the same 39_2 form. The per-100-feet variant is assigned
                    // first, but order does not affect lookup.
                    _displayUnits[DisplayUnitTypeProxy.DUT_FEET_OF_WATER_39_2_DEGREES_FAHRENHEIT_PER_100_FEET] = UnitTypeId.FeetOfWater39_2DegreesFahrenheitPer100Feet;
                    _displayUnits[DisplayUnitTypeProxy.DUT_FEET_OF_WATER_39_2_DEGREES_FAHRENHEIT] = UnitTypeId.FeetOfWater39_2DegreesFahrenheit;
                    // Dynamic viscosity units follow; the singular DUT_CENTIPOISE maps to the
                    // plural Centipoises.
                    _displayUnits[DisplayUnitTypeProxy.DUT_PASCAL_SECONDS] = UnitTypeId.PascalSeconds;
                    _displayUnits[DisplayUnitTypeProxy.DUT_POUNDS_MASS_PER_FOOT_SECOND] = UnitTypeId.PoundsMassPerFootSecond;
                    _displayUnits[DisplayUnitTypeProxy.DUT_CENTIPOISE] = UnitTypeId.Centipoises;
                    _displayUnits[DisplayUnitTypeProxy.DUT_FEET_PER_SECOND] = UnitTypeId.FeetPerSecond;
                    // Stress and unit weight units in kips and kilonewtons per volume follow,
                    // paired by name.
                    _displayUnits[DisplayUnitTypeProxy.DUT_KIPS_PER_SQUARE_INCH] = UnitTypeId.KipsPerSquareInch;
                    _displayUnits[DisplayUnitTypeProxy.DUT_KILONEWTONS_PER_CUBIC_METER] = UnitTypeId.KilonewtonsPerCubicMeter;
                    _displayUnits[DisplayUnitTypeProxy.DUT_POUNDS_FORCE_PER_CUBIC_FOOT] = UnitTypeId.PoundsForcePerCubicFoot;
                    _displayUnits[DisplayUnitTypeProxy.DUT_KIPS_PER_CUBIC_INCH] = UnitTypeId.KipsPerCubicInch;
                    // The inverse temperature units for thermal expansion turn the proxy's
                    // INVERSE_FAHRENHEIT and INVERSE_CELSIUS into InverseDegreesFahrenheit and
                    // InverseDegreesCelsius.
                    _displayUnits[DisplayUnitTypeProxy.DUT_INVERSE_FAHRENHEIT] = UnitTypeId.InverseDegreesFahrenheit;
                    _displayUnits[DisplayUnitTypeProxy.DUT_INVERSE_CELSIUS] = UnitTypeId.InverseDegreesCelsius;
                    // Moment per unit length repeats the moment list above, one entry per moment
                    // unit.
                    _displayUnits[DisplayUnitTypeProxy.DUT_NEWTON_METERS_PER_METER] = UnitTypeId.NewtonMetersPerMeter;
                    _displayUnits[DisplayUnitTypeProxy.DUT_DEKANEWTON_METERS_PER_METER] = UnitTypeId.DekanewtonMetersPerMeter;
                    _displayUnits[DisplayUnitTypeProxy.DUT_KILONEWTON_METERS_PER_METER] = UnitTypeId.KilonewtonMetersPerMeter;
                    _displayUnits[DisplayUnitTypeProxy.DUT_MEGANEWTON_METERS_PER_METER] = UnitTypeId.MeganewtonMetersPerMeter;
                    _displayUnits[DisplayUnitTypeProxy.DUT_KIP_FEET_PER_FOOT] = UnitTypeId.KipFeetPerFoot;
                    _displayUnits[DisplayUnitTypeProxy.DUT_KILOGRAM_FORCE_METERS_PER_METER] = UnitTypeId.KilogramForceMetersPerMeter;
                    _displayUnits[DisplayUnitTypeProxy.DUT_TONNE_FORCE_METERS_PER_METER] = UnitTypeId.TonneForceMetersPerMeter;
                    _displayUnits[DisplayUnitTypeProxy.DUT_POUND_FORCE_FEET_PER_FOOT] = UnitTypeId.PoundForceFeetPerFoot;
                    // This viscosity entry is a per-hour form that sits apart from the per-second
                    // viscosity entries above.
                    _displayUnits[DisplayUnitTypeProxy.DUT_POUNDS_MASS_PER_FOOT_HOUR] = UnitTypeId.PoundsMassPerFootHour;
                    // Stiffness and unit weight entries in kips follow.
                    _displayUnits[DisplayUnitTypeProxy.DUT_KIPS_PER_INCH] = UnitTypeId.KipsPerInch;
                    _displayUnits[DisplayUnitTypeProxy.DUT_KIPS_PER_CUBIC_FOOT] = UnitTypeId.KipsPerCubicFoot;
                    // Rotational stiffness is given per degree, and then per degree per unit
                    // length, in matched imperial and metric pairs.
                    _displayUnits[DisplayUnitTypeProxy.DUT_KIP_FEET_PER_DEGREE] = UnitTypeId.KipFeetPerDegree;
                    _displayUnits[DisplayUnitTypeProxy.DUT_KILONEWTON_METERS_PER_DEGREE] = UnitTypeId.KilonewtonMetersPerDegree;
                    _displayUnits[DisplayUnitTypeProxy.DUT_KIP_FEET_PER_DEGREE_PER_FOOT] = UnitTypeId.KipFeetPerDegreePerFoot;
                    _displayUnits[DisplayUnitTypeProxy.DUT_KILONEWTON_METERS_PER_DEGREE_PER_METER] = UnitTypeId.KilonewtonMetersPerDegreePerMeter;
                    // Heat transfer coefficients and air flow per area are paired by name, metric
                    // and imperial side by side.
                    _displayUnits[DisplayUnitTypeProxy.DUT_WATTS_PER_SQUARE_METER_KELVIN] = UnitTypeId.WattsPerSquareMeterKelvin;
                    _displayUnits[DisplayUnitTypeProxy.DUT_BRITISH_THERMAL_UNITS_PER_HOUR_SQUARE_FOOT_DEGREE_FAHRENHEIT] = UnitTypeId.BritishThermalUnitsPerHourSquareFootDegreeFahrenheit;
                    _displayUnits[DisplayUnitTypeProxy.DUT_CUBIC_FEET_PER_MINUTE_SQUARE_FOOT] = UnitTypeId.CubicFeetPerMinuteSquareFoot;
                    _displayUnits[DisplayUnitTypeProxy.DUT_LITERS_PER_SECOND_SQUARE_METER] = UnitTypeId.LitersPerSecondSquareMeter;
                    // Slope and ratio formats are distinct identifiers. RatioTo10, RatioTo12 and
                    // the RiseDividedBy forms differ in how a slope is displayed, so a caller must
                    // pick the exact proxy value for the format it wants.
                    _displayUnits[DisplayUnitTypeProxy.DUT_RATIO_TO_10] = UnitTypeId.RatioTo10;
                    _displayUnits[DisplayUnitTypeProxy.DUT_RATIO_TO_12] = UnitTypeId.RatioTo12;
                    _displayUnits[DisplayUnitTypeProxy.DUT_SLOPE_DEGREES] = UnitTypeId.SlopeDegrees;
                    _displayUnits[DisplayUnitTypeProxy.DUT_RISE_DIVIDED_BY_12_INCHES] = UnitTypeId.RiseDividedBy12Inches;
                    _displayUnits[DisplayUnitTypeProxy.DUT_RISE_DIVIDED_BY_1_FOOT] = UnitTypeId.RiseDividedBy1Foot;
                    _displayUnits[DisplayUnitTypeProxy.DUT_RISE_DIVIDED_BY_1000_MILLIMETERS] = UnitTypeId.RiseDividedBy1000Millimeters;
                    // Power and heat densities per volume and per area follow, paired by name.
                    _displayUnits[DisplayUnitTypeProxy.DUT_WATTS_PER_CUBIC_FOOT] = UnitTypeId.WattsPerCubicFoot;
                    _displayUnits[DisplayUnitTypeProxy.DUT_WATTS_PER_CUBIC_METER] = UnitTypeId.WattsPerCubicMeter;
                    _displayUnits[DisplayUnitTypeProxy.DUT_BRITISH_THERMAL_UNITS_PER_HOUR_SQUARE_FOOT] = UnitTypeId.BritishThermalUnitsPerHourSquareFoot;
                    _displayUnits[DisplayUnitTypeProxy.DUT_BRITISH_THERMAL_UNITS_PER_HOUR_CUBIC_FOOT] = UnitTypeId.BritishThermalUnitsPerHourCubicFoot;
                    // The identifier drops the 12_000_BTU_PER_HOUR detail that the proxy name
                    // DUT_TONS_OF_REFRIGERATION_12_000_BTU_PER_HOUR carries; the two
                    // refrigeration-based entries below do the same.
                    _displayUnits[DisplayUnitTypeProxy.DUT_TONS_OF_REFRIGERATION_12_000_BTU_PER_HOUR] = UnitTypeId.TonsOfRefrigeration;
                    _displayUnits[DisplayUnitTypeProxy.DUT_CUBIC_FEET_PER_MINUTE_CUBIC_FOOT] = UnitTypeId.CubicFeetPerMinuteCubicFoot;
                    _displayUnits[DisplayUnitTypeProxy.DUT_LITERS_PER_SECOND_CUBIC_METER] = UnitTypeId.LitersPerSecondCubicMeter;
                    _displayUnits[DisplayUnitTypeProxy.DUT_CUBIC_FEET_PER_MINUTE_TON_OF_REFRIGERATION_12_000_BTU_HOUR] = UnitTypeId.CubicFeetPerMinuteTonOfRefrigeration;
                    // The key DUT_LITERS_PER_SECOND_PER_KILOWAT is used exactly as the proxy
                    // enumeration spells it. It maps to LitersPerSecondKilowatt, which has no Per
                    // between the two parts.
                    _displayUnits[DisplayUnitTypeProxy.DUT_LITERS_PER_SECOND_PER_KILOWAT] = UnitTypeId.LitersPerSecondKilowatt;
                    _displayUnits[DisplayUnitTypeProxy.DUT_SQUARE_FEET_PER_TON_OF_REFRIGERATION_12_000_BTU_PER_HOUR] = UnitTypeId.SquareFeetPerTonOfRefrigeration;
                    _displayUnits[DisplayUnitTypeProxy.DUT_SQUARE_METERS_PER_KILOWATT] = UnitTypeId.SquareMetersPerKilowatt;
                    // Currency has no physical dimension but still gets an identifier, so
                    // currency-typed proxy values resolve like the others.
                    _displayUnits[DisplayUnitTypeProxy.DUT_CURRENCY] = UnitTypeId.Currency;
                    _displayUnits[DisplayUnitTypeProxy.DUT_LUMENS_PER_WATT] = UnitTypeId.LumensPerWatt;
                    // The identifier spells out BritishThermalUnitsPerHour where the proxy name
                    // abbreviates it to BTU_PER_HOUR.
                    _displayUnits[DisplayUnitTypeProxy.DUT_SQUARE_FEET_PER_1000_BTU_PER_HOUR] = UnitTypeId.SquareFeetPer1000BritishThermalUnitsPerHour;
                    // Structural stresses per square centimeter and square millimeter pair by
                    // name, without a MASS or FORCE qualifier on either side.
                    _displayUnits[DisplayUnitTypeProxy.DUT_KILONEWTONS_PER_SQUARE_CENTIMETER] = UnitTypeId.KilonewtonsPerSquareCentimeter;
                    _displayUnits[DisplayUnitTypeProxy.DUT_NEWTONS_PER_SQUARE_MILLIMETER] = UnitTypeId.NewtonsPerSquareMillimeter;
                    _displayUnits[DisplayUnitTypeProxy.DUT_KILONEWTONS_PER_SQUARE_MILLIMETER] = UnitTypeId.KilonewtonsPerSquareMillimeter;
                    // Three further slope formats are added here, apart from the group above. The
                    // dictionary keys them all the same way, wherever they appear in the list.
                    _displayUnits[DisplayUnitTypeProxy.DUT_RISE_DIVIDED_BY_120_INCHES] = UnitTypeId.RiseDividedBy120Inches;
                    _displayUnits[DisplayUnitTypeProxy.DUT_RATIO_TO_1] = UnitTypeId.RatioTo1;
                    _displayUnits[DisplayUnitTypeProxy.DUT_RISE_DIVIDED_BY_10_FEET] = UnitTypeId.RiseDividedBy10Feet;
                    // Thermal resistance and heat capacity entries follow; the proxy name's plural
                    // BRITISH_THERMAL_UNITS becomes the singular BritishThermalUnit in this
                    // identifier.
                    _displayUnits[DisplayUnitTypeProxy.DUT_HOUR_SQUARE_FOOT_DEGREES_FAHRENHEIT_PER_BRITISH_THERMAL_UNITS] = UnitTypeId.HourSquareFootDegreesFahrenheitPerBritishThermalUnit;
                    _displayUnits[DisplayUnitTypeProxy.DUT_SQUARE_METER_KELVINS_PER_WATT] = UnitTypeId.SquareMeterKelvinsPerWatt;
                    _displayUnits[DisplayUnitTypeProxy.DUT_BRITISH_THERMAL_UNITS_PER_DEGREE_FAHRENHEIT] = UnitTypeId.BritishThermalUnitsPerDegreeFahrenheit;
                    _displayUnits[DisplayUnitTypeProxy.DUT_JOULES_PER_KELVIN] = UnitTypeId.JoulesPerKelvin;
                    _displayUnits[DisplayUnitTypeProxy.DUT_KILOJOULES_PER_KELVIN] = UnitTypeId.KilojoulesPerKelvin;
                    // The MASS qualifier is dropped for metric masses but kept for pounds:
                    // DUT_KILOGRAMS_MASS becomes Kilograms, DUT_TONNES_MASS becomes Tonnes, and
                    // DUT_POUNDS_MASS stays PoundsMass.
                    _displayUnits[DisplayUnitTypeProxy.DUT_KILOGRAMS_MASS] = UnitTypeId.Kilograms;
                    _displayUnits[DisplayUnitTypeProxy.DUT_TONNES_MASS] = UnitTypeId.Tonnes;
                    _displayUnits[DisplayUnitTypeProxy.DUT_POUNDS_MASS] = UnitTypeId.PoundsMass;
                    // Accelerations pair by name across five length units, from meters to miles
                    // per second squared.
                    _displayUnits[DisplayUnitTypeProxy.DUT_METERS_PER_SECOND_SQUARED] = UnitTypeId.MetersPerSecondSquared;
                    _displayUnits[DisplayUnitTypeProxy.DUT_KILOMETERS_PER_SECOND_SQUARED] = UnitTypeId.KilometersPerSecondSquared;
                    _displayUnits[DisplayUnitTypeProxy.DUT_INCHES_PER_SECOND_SQUARED] = UnitTypeId.InchesPerSecondSquared;
                    _displayUnits[DisplayUnitTypeProxy.DUT_FEET_PER_SECOND_SQUARED] = UnitTypeId.FeetPerSecondSquared;
                    _displayUnits[DisplayUnitTypeProxy.DUT_MILES_PER_SECOND_SQUARED] = UnitTypeId.MilesPerSecondSquared;
                    // Powers written as digits in the proxy names, such as FEET4 or METERS6, are
                    // spelled out in the identifiers, as in FeetToTheFourthPower and
                    // MetersToTheSixthPower.
                    _displayUnits[DisplayUnitTypeProxy.DUT_FEET4] = UnitTypeId.FeetToTheFourthPower;
                    _displayUnits[DisplayUnitTypeProxy.DUT_INCHES4] = UnitTypeId.InchesToTheFourthPower;
                    _displayUnits[DisplayUnitTypeProxy.DUT_MILLIMETERS4] = UnitTypeId.MillimetersToTheFourthPower;
                    _displayUnits[DisplayUnitTypeProxy.DUT_CENTIMETERS4] = UnitTypeId.CentimetersToTheFourthPower;
                    _displayUnits[DisplayUnitTypeProxy.DUT_METERS4] = UnitTypeId.MetersToTheFourthPower;
                    _displayUnits[DisplayUnitTypeProxy.DUT_FEET6] = UnitTypeId.FeetToTheSixthPower;
                    _displayUnits[DisplayUnitTypeProxy.DUT_INCHES6] = UnitTypeId.InchesToTheSixthPower;
                    _displayUnits[DisplayUnitTypeProxy.DUT_MILLIMETERS6] = UnitTypeId.MillimetersToTheSixthPower;
                    _displayUnits[DisplayUnitTypeProxy.DUT_CENTIMETERS6] = UnitTypeId.CentimetersToTheSixthPower;
                    _displayUnits[DisplayUnitTypeProxy.DUT_METERS6] = UnitTypeId.MetersToTheSixthPower;
                    // Area per length and mass per length entries follow, paired by name.
                    _displayUnits[DisplayUnitTypeProxy.DUT_SQUARE_FEET_PER_FOOT] = UnitTypeId.SquareFeetPerFoot;
                    _displayUnits[DisplayUnitTypeProxy.DUT_SQUARE_INCHES_PER_FOOT] = UnitTypeId.SquareInchesPerFoot;
                    _displayUnits[DisplayUnitTypeProxy.DUT_SQUARE_MILLIMETERS_PER_METER] = UnitTypeId.SquareMillimetersPerMeter;
                    _displayUnits[DisplayUnitTypeProxy.DUT_SQUARE_CENTIMETERS_PER_METER] = UnitTypeId.SquareCentimetersPerMeter;
                    _displayUnits[DisplayUnitTypeProxy.DUT_SQUARE_METERS_PER_METER] = UnitTypeId.SquareMetersPerMeter;
                    _displayUnits[DisplayUnitTypeProxy.DUT_KILOGRAMS_PER_METER] = UnitTypeId.KilogramsPerMeter;
                    _displayUnits[DisplayUnitTypeProxy.DUT_POUNDS_MASS_PER_FOOT] = UnitTypeId.PoundsMassPerFoot;
                    // Radians and Gradians are separate from Degrees above, so each angle display
                    // keeps its own key and target.
                    _displayUnits[DisplayUnitTypeProxy.DUT_RADIANS] = UnitTypeId.Radians;
                    _displayUnits[DisplayUnitTypeProxy.DUT_GRADIANS] = UnitTypeId.Gradians;
                    _displayUnits[DisplayUnitTypeProxy.DUT_RADIANS_PER_SECOND] = UnitTypeId.RadiansPerSecond;
                    // Time units and the travel speeds after them pair plainly by name.
                    _displayUnits[DisplayUnitTypeProxy.DUT_MILLISECONDS] = UnitTypeId.Milliseconds;
                    _displayUnits[DisplayUnitTypeProxy.DUT_SECONDS] = UnitTypeId.Seconds;
                    _displayUnits[DisplayUnitTypeProxy.DUT_MINUTES] = UnitTypeId.Minutes;
                    _displayUnits[DisplayUnitTypeProxy.DUT_HOURS] = UnitTypeId.Hours;
                    _displayUnits[DisplayUnitTypeProxy.DUT_KILOMETERS_PER_HOUR] = UnitTypeId.KilometersPerHour;
                    _displayUnits[DisplayUnitTypeProxy.DUT_MILES_PER_HOUR] = UnitTypeId.MilesPerHour;
                    // This completes the energy group from the earlier entries, which ran from
                    // Joules through Therms.
                    _displayUnits[DisplayUnitTypeProxy.DUT_KILOJOULES] = UnitTypeId.Kilojoules;
                    // Surface mass densities follow, then thermal conductivity and specific heat,
                    // paired by name.
                    _displayUnits[DisplayUnitTypeProxy.DUT_KILOGRAMS_PER_SQUARE_METER] = UnitTypeId.KilogramsPerSquareMeter;
                    _displayUnits[DisplayUnitTypeProxy.DUT_POUNDS_MASS_PER_SQUARE_FOOT] = UnitTypeId.PoundsMassPerSquareFoot;
                    _displayUnits[DisplayUnitTypeProxy.DUT_WATTS_PER_METER_KELVIN] = UnitTypeId.WattsPerMeterKelvin;
                    _displayUnits[DisplayUnitTypeProxy.DUT_JOULES_PER_GRAM_DEGREE_CELSIUS] = UnitTypeId.JoulesPerGramDegreeCelsius;
                    _displayUnits[DisplayUnitTypeProxy.DUT_JOULES_PER_GRAM] = UnitTypeId.JoulesPerGram;
                    // The identifier orders the parts differently from the proxy name: the
                    // per-square-meter-per-second-per-pascal proxy becomes
                    // NanogramsPerPascalSecondSquareMeter.
                    _displayUnits[DisplayUnitTypeProxy.DUT_NANOGRAMS_PER_SQUARE_METER_PER_SECOND_PER_PASCAL] = UnitTypeId.NanogramsPerPascalSecondSquareMeter;
                    // The remaining electrical, thermal and moisture permeability units pair by
                    // name.
                    _displayUnits[DisplayUnitTypeProxy.DUT_OHM_METERS] = UnitTypeId.OhmMeters;
                    _displayUnits[DisplayUnitTypeProxy.DUT_BRITISH_THERMAL_UNITS_PER_HOUR_FOOT_DEGREE_FAHRENHEIT] = UnitTypeId.BritishThermalUnitsPerHourFootDegreeFahrenheit;
                    _displayUnits[DisplayUnitTypeProxy.DUT_BRITISH_THERMAL_UNITS_PER_POUND_DEGREE_FAHRENHEIT] = UnitTypeId.BritishThermalUnitsPerPoundDegreeFahrenheit;
                    _displayUnits[DisplayUnitTypeProxy.DUT_BRITISH_THERMAL_UNITS_PER_POUND] = UnitTypeId.BritishThermalUnitsPerPound;
                    _displayUnits[DisplayUnitTypeProxy.DUT_GRAINS_PER_HOUR_SQUARE_FOOT_INCH_MERCURY] = UnitTypeId.GrainsPerHourSquareFootInchMercury;
                    // PERMILLE becomes PerMille, and Decimeters joins the length units listed at
                    // the top.
                    _displayUnits[DisplayUnitTypeProxy.DUT_PERMILLE] = UnitTypeId.PerMille;
                    _displayUnits[DisplayUnitTypeProxy.DUT_DECIMETERS] = UnitTypeId.Decimeters;
                    // Specific heat and thermal expansion coefficients come in metric and imperial
                    // forms, paired by name.
                    _displayUnits[DisplayUnitTypeProxy.DUT_JOULES_PER_KILOGRAM_DEGREE_CELSIUS] = UnitTypeId.JoulesPerKilogramDegreeCelsius;
                    _displayUnits[DisplayUnitTypeProxy.DUT_MICROMETERS_PER_METER_DEGREE_CELSIUS] = UnitTypeId.MicrometersPerMeterDegreeCelsius;
                    _displayUnits[DisplayUnitTypeProxy.DUT_MICROINCHES_PER_INCH_DEGREE_FAHRENHEIT] = UnitTypeId.MicroinchesPerInchDegreeFahrenheit;
                    // Mass and force in US tonnes are separate keys with separate identifiers, so
                    // the MASS or FORCE qualifier in the proxy decides which one is returned.
                    _displayUnits[DisplayUnitTypeProxy.DUT_US_TONNES_MASS] = UnitTypeId.UsTonnesMass;
                    _displayUnits[DisplayUnitTypeProxy.DUT_US_TONNES_FORCE] = UnitTypeId.UsTonnesForce;
                    // This is the last assignment. Any proxy value not assigned in this block
                    // stays missing from the table for the whole process, because the block never
                    // runs again.
                    _displayUnits[DisplayUnitTypeProxy.DUT_LITERS_PER_MINUTE] = UnitTypeId.LitersPerMinute;
                }
                // The cached dictionary itself is returned, not a copy, so a change made through
                // this reference by any member of the class would be seen by every later lookup.
                return _displayUnits;
            }
        }
    }
}
