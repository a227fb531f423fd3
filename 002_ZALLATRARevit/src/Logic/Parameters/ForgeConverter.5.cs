namespace ZALLATRA.Revit.Logic.Parameters {
  public partial class ForgeConverter {
    /// <summary>
    /// Lazily built lookup from a platform unit id to its DisplayUnitTypeProxy member, shared by
    /// the whole process. The table is filled on the first read. Every later caller gets the same
    /// instance, so an entry added or overwritten through the returned object is seen by all
    /// callers. Keys are compared with ForgeTypeId's own Equals and GetHashCode, so a caller may
    /// pass any ForgeTypeId equal to one listed here, not only the object read from UnitTypeId. A
    /// unit id that is not listed has no entry, and callers must handle that miss. Looking up a
    /// null key makes the dictionary throw ArgumentNullException.
    /// </summary>
    private static System.Collections.Generic.Dictionary<Autodesk.Revit.DB.ForgeTypeId, ZALLATRA.Logic.Model.RevitProxy.DisplayUnitTypeProxy> ForgeDisplayUnits {
      get {
        // The field is read once into a local, so the null test and the returned value refer to
        // the same object even if another thread assigns the field in between.
        System.Collections.Generic.Dictionary<Autodesk.Revit.DB.ForgeTypeId, ZALLATRA.Logic.Model.RevitProxy.DisplayUnitTypeProxy> dictionary = _forgeDisplayUnits;
        // No lock guards the build. If two threads both see null, each builds its own full table
        // and returns the one it built, and the field keeps whichever assignment runs last. Both
        // tables hold the same pairs, so either result gives the same lookups.
        if (dictionary == null) {
          // No initial capacity is given, so the table grows while the 242 pairs below are stored.
          // That cost is paid once, on the first read.
          dictionary = new System.Collections.Generic.Dictionary<Autodesk.Revit.DB.ForgeTypeId, ZALLATRA.Logic.Model.RevitProxy.DisplayUnitTypeProxy>();
          {
            // Each pair is stored through the indexer rather than Add. If two lines ever yield
            // equal ForgeTypeIds, the later line silently replaces the earlier proxy value instead
            // of throwing ArgumentException, so check any new line against the existing keys.
            // Otherwise line order has no effect on lookups, and callers should not rely on the
            // order the dictionary enumerates in.
            Autodesk.Revit.DB.ForgeTypeId meters = Autodesk.Revit.DB.UnitTypeId.Meters;
            dictionary[meters] = ZALLATRA.Logic.Model.RevitProxy.DisplayUnitTypeProxy.DUT_METERS;
            Autodesk.Revit.DB.ForgeTypeId centimeters = Autodesk.Revit.DB.UnitTypeId.Centimeters;
            dictionary[centimeters] = ZALLATRA.Logic.Model.RevitProxy.DisplayUnitTypeProxy.DUT_CENTIMETERS;
            Autodesk.Revit.DB.ForgeTypeId millimeters = Autodesk.Revit.DB.UnitTypeId.Millimeters;
            dictionary[millimeters] = ZALLATRA.Logic.Model.RevitProxy.DisplayUnitTypeProxy.DUT_MILLIMETERS;
            // Plain Feet maps to the decimal-feet proxy. Feet with fractional inches, on the next
            // line, is a separate id for the same length in another display format, so both stay
            // distinct keys with distinct proxies.
            Autodesk.Revit.DB.ForgeTypeId feet = Autodesk.Revit.DB.UnitTypeId.Feet;
            dictionary[feet] = ZALLATRA.Logic.Model.RevitProxy.DisplayUnitTypeProxy.DUT_DECIMAL_FEET;
            Autodesk.Revit.DB.ForgeTypeId feetFractionalInches = Autodesk.Revit.DB.UnitTypeId.FeetFractionalInches;
            dictionary[feetFractionalInches] = ZALLATRA.Logic.Model.RevitProxy.DisplayUnitTypeProxy.DUT_FEET_FRACTIONAL_INCHES;
            Autodesk.Revit.DB.ForgeTypeId fractionalInches = Autodesk.Revit.DB.UnitTypeId.FractionalInches;
            dictionary[fractionalInches] = ZALLATRA.Logic.Model.RevitProxy.DisplayUnitTypeProxy.DUT_FRACTIONAL_INCHES;
            // Inches maps to the decimal-inches proxy, kept apart from FractionalInches above. The
            // length is the same and only the display differs, for example 1.5 against 1 1/2.
            Autodesk.Revit.DB.ForgeTypeId inches = Autodesk.Revit.DB.UnitTypeId.Inches;
            dictionary[inches] = ZALLATRA.Logic.Model.RevitProxy.DisplayUnitTypeProxy.DUT_DECIMAL_INCHES;
            Autodesk.Revit.DB.ForgeTypeId acres = Autodesk.Revit.DB.UnitTypeId.Acres;
            dictionary[acres] = ZALLATRA.Logic.Model.RevitProxy.DisplayUnitTypeProxy.DUT_ACRES;
            Autodesk.Revit.DB.ForgeTypeId hectares = Autodesk.Revit.DB.UnitTypeId.Hectares;
            dictionary[hectares] = ZALLATRA.Logic.Model.RevitProxy.DisplayUnitTypeProxy.DUT_HECTARES;
            // MetersCentimeters is a display format over a length, such as 1.25 m shown as 1 m 25
            // cm. It keeps its own proxy and does not fall back to plain meters.
            Autodesk.Revit.DB.ForgeTypeId metersAndCentimeters = Autodesk.Revit.DB.UnitTypeId.MetersCentimeters;
            dictionary[metersAndCentimeters] = ZALLATRA.Logic.Model.RevitProxy.DisplayUnitTypeProxy.DUT_METERS_CENTIMETERS;
            Autodesk.Revit.DB.ForgeTypeId cubicYards = Autodesk.Revit.DB.UnitTypeId.CubicYards;
            dictionary[cubicYards] = ZALLATRA.Logic.Model.RevitProxy.DisplayUnitTypeProxy.DUT_CUBIC_YARDS;
            Autodesk.Revit.DB.ForgeTypeId squareFeet = Autodesk.Revit.DB.UnitTypeId.SquareFeet;
            dictionary[squareFeet] = ZALLATRA.Logic.Model.RevitProxy.DisplayUnitTypeProxy.DUT_SQUARE_FEET;
            Autodesk.Revit.DB.ForgeTypeId squareMeters = Autodesk.Revit.DB.UnitTypeId.SquareMeters;
            dictionary[squareMeters] = ZALLATRA.Logic.Model.RevitProxy.DisplayUnitTypeProxy.DUT_SQUARE_METERS;
            Autodesk.Revit.DB.ForgeTypeId cubicFeet = Autodesk.Revit.DB.UnitTypeId.CubicFeet;
            dictionary[cubicFeet] = ZALLATRA.Logic.Model.RevitProxy.DisplayUnitTypeProxy.DUT_CUBIC_FEET;
            Autodesk.Revit.DB.ForgeTypeId cubicMeters = Autodesk.Revit.DB.UnitTypeId.CubicMeters;
            dictionary[cubicMeters] = ZALLATRA.Logic.Model.RevitProxy.DisplayUnitTypeProxy.DUT_CUBIC_METERS;
            // Degrees maps to the decimal-degrees proxy. DegreesMinutes on the next line shows the
            // same angle split into minutes, so 30.5 degrees reads as 30 degrees 30 minutes.
            Autodesk.Revit.DB.ForgeTypeId degrees = Autodesk.Revit.DB.UnitTypeId.Degrees;
            dictionary[degrees] = ZALLATRA.Logic.Model.RevitProxy.DisplayUnitTypeProxy.DUT_DECIMAL_DEGREES;
            Autodesk.Revit.DB.ForgeTypeId degreesAndMinutes = Autodesk.Revit.DB.UnitTypeId.DegreesMinutes;
            dictionary[degreesAndMinutes] = ZALLATRA.Logic.Model.RevitProxy.DisplayUnitTypeProxy.DUT_DEGREES_AND_MINUTES;
            Autodesk.Revit.DB.ForgeTypeId number = Autodesk.Revit.DB.UnitTypeId.General;
            dictionary[number] = ZALLATRA.Logic.Model.RevitProxy.DisplayUnitTypeProxy.DUT_GENERAL;
            Autodesk.Revit.DB.ForgeTypeId fixedNumber = Autodesk.Revit.DB.UnitTypeId.Fixed;
            dictionary[fixedNumber] = ZALLATRA.Logic.Model.RevitProxy.DisplayUnitTypeProxy.DUT_FIXED;
            // Percentage and PerMille (further down) map to different proxies. A ratio of one
            // quarter reads 25 in percent and 250 in per mille, so swapping them would scale shown
            // values by ten.
            Autodesk.Revit.DB.ForgeTypeId percentage = Autodesk.Revit.DB.UnitTypeId.Percentage;
            dictionary[percentage] = ZALLATRA.Logic.Model.RevitProxy.DisplayUnitTypeProxy.DUT_PERCENTAGE;
            Autodesk.Revit.DB.ForgeTypeId squareInches = Autodesk.Revit.DB.UnitTypeId.SquareInches;
            dictionary[squareInches] = ZALLATRA.Logic.Model.RevitProxy.DisplayUnitTypeProxy.DUT_SQUARE_INCHES;
            Autodesk.Revit.DB.ForgeTypeId squareCentimeters = Autodesk.Revit.DB.UnitTypeId.SquareCentimeters;
            dictionary[squareCentimeters] = ZALLATRA.Logic.Model.RevitProxy.DisplayUnitTypeProxy.DUT_SQUARE_CENTIMETERS;
            Autodesk.Revit.DB.ForgeTypeId squareMillimeters = Autodesk.Revit.DB.UnitTypeId.SquareMillimeters;
            dictionary[squareMillimeters] = ZALLATRA.Logic.Model.RevitProxy.DisplayUnitTypeProxy.DUT_SQUARE_MILLIMETERS;
            Autodesk.Revit.DB.ForgeTypeId cubicInches = Autodesk.Revit.DB.UnitTypeId.CubicInches;
            dictionary[cubicInches] = ZALLATRA.Logic.Model.RevitProxy.DisplayUnitTypeProxy.DUT_CUBIC_INCHES;
            Autodesk.Revit.DB.ForgeTypeId cubicCentimeters = Autodesk.Revit.DB.UnitTypeId.CubicCentimeters;
            dictionary[cubicCentimeters] = ZALLATRA.Logic.Model.RevitProxy.DisplayUnitTypeProxy.DUT_CUBIC_CENTIMETERS;
            Autodesk.Revit.DB.ForgeTypeId cubicMillimeters = Autodesk.Revit.DB.UnitTypeId.CubicMillimeters;
            dictionary[cubicMillimeters] = ZALLATRA.Logic.Model.RevitProxy.DisplayUnitTypeProxy.DUT_CUBIC_MILLIMETERS;
            Autodesk.Revit.DB.ForgeTypeId liters = Autodesk.Revit.DB.UnitTypeId.Liters;
            dictionary[liters] = ZALLATRA.Logic.Model.RevitProxy.DisplayUnitTypeProxy.DUT_LITERS;
            // The API id is UsGallons while the proxy word order is GALLONS_US. The per-minute and
            // per-hour gallon lines below follow the same pattern, so search for either order when
            // tracing a gallon unit.
            Autodesk.Revit.DB.ForgeTypeId ussGallons = Autodesk.Revit.DB.UnitTypeId.UsGallons;
            dictionary[ussGallons] = ZALLATRA.Logic.Model.RevitProxy.DisplayUnitTypeProxy.DUT_GALLONS_US;
            Autodesk.Revit.DB.ForgeTypeId kilogramsPerCubicMeter = Autodesk.Revit.DB.UnitTypeId.KilogramsPerCubicMeter;
            dictionary[kilogramsPerCubicMeter] = ZALLATRA.Logic.Model.RevitProxy.DisplayUnitTypeProxy.DUT_KILOGRAMS_PER_CUBIC_METER;
            Autodesk.Revit.DB.ForgeTypeId poundsMassPerCubicFoot = Autodesk.Revit.DB.UnitTypeId.PoundsMassPerCubicFoot;
            dictionary[poundsMassPerCubicFoot] = ZALLATRA.Logic.Model.RevitProxy.DisplayUnitTypeProxy.DUT_POUNDS_MASS_PER_CUBIC_FOOT;
            Autodesk.Revit.DB.ForgeTypeId poundsMassPerCubicInch = Autodesk.Revit.DB.UnitTypeId.PoundsMassPerCubicInch;
            dictionary[poundsMassPerCubicInch] = ZALLATRA.Logic.Model.RevitProxy.DisplayUnitTypeProxy.DUT_POUNDS_MASS_PER_CUBIC_INCH;
            Autodesk.Revit.DB.ForgeTypeId britishThermalUnits = Autodesk.Revit.DB.UnitTypeId.BritishThermalUnits;
            dictionary[britishThermalUnits] = ZALLATRA.Logic.Model.RevitProxy.DisplayUnitTypeProxy.DUT_BTUS;
            Autodesk.Revit.DB.ForgeTypeId calories = Autodesk.Revit.DB.UnitTypeId.Calories;
            dictionary[calories] = ZALLATRA.Logic.Model.RevitProxy.DisplayUnitTypeProxy.DUT_CALORIES;
            Autodesk.Revit.DB.ForgeTypeId kilocalories = Autodesk.Revit.DB.UnitTypeId.Kilocalories;
            dictionary[kilocalories] = ZALLATRA.Logic.Model.RevitProxy.DisplayUnitTypeProxy.DUT_KILOCALORIES;
            Autodesk.Revit.DB.ForgeTypeId joules = Autodesk.Revit.DB.UnitTypeId.Joules;
            dictionary[joules] = ZALLATRA.Logic.Model.RevitProxy.DisplayUnitTypeProxy.DUT_JOULES;
            // Kilowatt-hours and joules are both energy but far apart in size: 1 kWh is 3,600,000
            // J. Each id keeps its own proxy, and this table never rescales a value.
            Autodesk.Revit.DB.ForgeTypeId kilowattsHour = Autodesk.Revit.DB.UnitTypeId.KilowattHours;
            dictionary[kilowattsHour] = ZALLATRA.Logic.Model.RevitProxy.DisplayUnitTypeProxy.DUT_KILOWATTS_HOUR;
            Autodesk.Revit.DB.ForgeTypeId therms = Autodesk.Revit.DB.UnitTypeId.Therms;
            dictionary[therms] = ZALLATRA.Logic.Model.RevitProxy.DisplayUnitTypeProxy.DUT_THERMS;
            // The proxy name leaves out the water temperature that the API id carries. The pairing
            // rests on this line, so searching the proxy names for that temperature finds nothing.
            Autodesk.Revit.DB.ForgeTypeId inchesOfWater60DegreesFahrenheitPer100Feet = Autodesk.Revit.DB.UnitTypeId.InchesOfWater60DegreesFahrenheitPer100Feet;
            dictionary[inchesOfWater60DegreesFahrenheitPer100Feet] = ZALLATRA.Logic.Model.RevitProxy.DisplayUnitTypeProxy.DUT_INCHES_OF_WATER_PER_100_FEET;
            Autodesk.Revit.DB.ForgeTypeId pascalsPerMeter = Autodesk.Revit.DB.UnitTypeId.PascalsPerMeter;
            dictionary[pascalsPerMeter] = ZALLATRA.Logic.Model.RevitProxy.DisplayUnitTypeProxy.DUT_PASCALS_PER_METER;
            Autodesk.Revit.DB.ForgeTypeId watts = Autodesk.Revit.DB.UnitTypeId.Watts;
            dictionary[watts] = ZALLATRA.Logic.Model.RevitProxy.DisplayUnitTypeProxy.DUT_WATTS;
            Autodesk.Revit.DB.ForgeTypeId kilowatts = Autodesk.Revit.DB.UnitTypeId.Kilowatts;
            dictionary[kilowatts] = ZALLATRA.Logic.Model.RevitProxy.DisplayUnitTypeProxy.DUT_KILOWATTS;
            // BTUs per second and per hour differ by a factor of 3,600, so 1 BTU/s is 3,600 BTU/h.
            // The same factor separates the cubic-meters-per-second and per-hour lines further
            // down.
            Autodesk.Revit.DB.ForgeTypeId britishThermalUnitsPerSecond = Autodesk.Revit.DB.UnitTypeId.BritishThermalUnitsPerSecond;
            dictionary[britishThermalUnitsPerSecond] = ZALLATRA.Logic.Model.RevitProxy.DisplayUnitTypeProxy.DUT_BTUS_PER_SECOND;
            Autodesk.Revit.DB.ForgeTypeId britishThermalUnitsPerHour = Autodesk.Revit.DB.UnitTypeId.BritishThermalUnitsPerHour;
            dictionary[britishThermalUnitsPerHour] = ZALLATRA.Logic.Model.RevitProxy.DisplayUnitTypeProxy.DUT_BTUS_PER_HOUR;
            Autodesk.Revit.DB.ForgeTypeId caloriesPerSecond = Autodesk.Revit.DB.UnitTypeId.CaloriesPerSecond;
            dictionary[caloriesPerSecond] = ZALLATRA.Logic.Model.RevitProxy.DisplayUnitTypeProxy.DUT_CALORIES_PER_SECOND;
            Autodesk.Revit.DB.ForgeTypeId kilocaloriesPerSecond = Autodesk.Revit.DB.UnitTypeId.KilocaloriesPerSecond;
            dictionary[kilocaloriesPerSecond] = ZALLATRA.Logic.Model.RevitProxy.DisplayUnitTypeProxy.DUT_KILOCALORIES_PER_SECOND;
            Autodesk.Revit.DB.ForgeTypeId wattsPerSquareFoot = Autodesk.Revit.DB.UnitTypeId.WattsPerSquareFoot;
            dictionary[wattsPerSquareFoot] = ZALLATRA.Logic.Model.RevitProxy.DisplayUnitTypeProxy.DUT_WATTS_PER_SQUARE_FOOT;
            Autodesk.Revit.DB.ForgeTypeId wattsPerSquareMeter = Autodesk.Revit.DB.UnitTypeId.WattsPerSquareMeter;
            dictionary[wattsPerSquareMeter] = ZALLATRA.Logic.Model.RevitProxy.DisplayUnitTypeProxy.DUT_WATTS_PER_SQUARE_METER;
            Autodesk.Revit.DB.ForgeTypeId inchesOfWater60DegreesFahrenheit = Autodesk.Revit.DB.UnitTypeId.InchesOfWater60DegreesFahrenheit;
            dictionary[inchesOfWater60DegreesFahrenheit] = ZALLATRA.Logic.Model.RevitProxy.DisplayUnitTypeProxy.DUT_INCH_OF_WATER60_F;
            // Pascals, kilopascals and megapascals step by 1,000: 2.5 MPa is 2,500 kPa or
            // 2,500,000 Pa. Each gets its own proxy.
            Autodesk.Revit.DB.ForgeTypeId pascals = Autodesk.Revit.DB.UnitTypeId.Pascals;
            dictionary[pascals] = ZALLATRA.Logic.Model.RevitProxy.DisplayUnitTypeProxy.DUT_PASCALS;
            Autodesk.Revit.DB.ForgeTypeId kilopascals = Autodesk.Revit.DB.UnitTypeId.Kilopascals;
            dictionary[kilopascals] = ZALLATRA.Logic.Model.RevitProxy.DisplayUnitTypeProxy.DUT_KILOPASCALS;
            Autodesk.Revit.DB.ForgeTypeId megapascals = Autodesk.Revit.DB.UnitTypeId.Megapascals;
            dictionary[megapascals] = ZALLATRA.Logic.Model.RevitProxy.DisplayUnitTypeProxy.DUT_MEGAPASCALS;
            Autodesk.Revit.DB.ForgeTypeId poundsForcePerSquareInch = Autodesk.Revit.DB.UnitTypeId.PoundsForcePerSquareInch;
            dictionary[poundsForcePerSquareInch] = ZALLATRA.Logic.Model.RevitProxy.DisplayUnitTypeProxy.DUT_POUNDS_FORCE_PER_SQUARE_INCH;
            Autodesk.Revit.DB.ForgeTypeId inchesOfMercury32DegreesFahrenheit = Autodesk.Revit.DB.UnitTypeId.InchesOfMercury32DegreesFahrenheit;
            dictionary[inchesOfMercury32DegreesFahrenheit] = ZALLATRA.Logic.Model.RevitProxy.DisplayUnitTypeProxy.DUT_INCHES_OF_MERCURY32_F;
            Autodesk.Revit.DB.ForgeTypeId millimetersOfMercury = Autodesk.Revit.DB.UnitTypeId.MillimetersOfMercury;
            dictionary[millimetersOfMercury] = ZALLATRA.Logic.Model.RevitProxy.DisplayUnitTypeProxy.DUT_MILLIMETERS_OF_MERCURY;
            // Atmospheres and bars are close but not equal: 1 atm is 101,325 Pa and 1 bar is
            // 100,000 Pa. Confusing the two proxies would misstate a pressure by about 1.3
            // percent.
            Autodesk.Revit.DB.ForgeTypeId atmospheres = Autodesk.Revit.DB.UnitTypeId.Atmospheres;
            dictionary[atmospheres] = ZALLATRA.Logic.Model.RevitProxy.DisplayUnitTypeProxy.DUT_ATMOSPHERES;
            Autodesk.Revit.DB.ForgeTypeId bars = Autodesk.Revit.DB.UnitTypeId.Bars;
            dictionary[bars] = ZALLATRA.Logic.Model.RevitProxy.DisplayUnitTypeProxy.DUT_BARS;
            // Fahrenheit, Celsius, Kelvin and Rankine differ by an offset as well as a scale: 0 °C
            // is 32 °F, 273.15 K and 491.67 °R. This table only picks the matching proxy, and any
            // conversion between these four needs the offset, not just a factor.
            Autodesk.Revit.DB.ForgeTypeId fahrenheit = Autodesk.Revit.DB.UnitTypeId.Fahrenheit;
            dictionary[fahrenheit] = ZALLATRA.Logic.Model.RevitProxy.DisplayUnitTypeProxy.DUT_FAHRENHEIT;
            Autodesk.Revit.DB.ForgeTypeId celsius = Autodesk.Revit.DB.UnitTypeId.Celsius;
            dictionary[celsius] = ZALLATRA.Logic.Model.RevitProxy.DisplayUnitTypeProxy.DUT_CELSIUS;
            Autodesk.Revit.DB.ForgeTypeId kelvin = Autodesk.Revit.DB.UnitTypeId.Kelvin;
            dictionary[kelvin] = ZALLATRA.Logic.Model.RevitProxy.DisplayUnitTypeProxy.DUT_KELVIN;
            Autodesk.Revit.DB.ForgeTypeId rankine = Autodesk.Revit.DB.UnitTypeId.Rankine;
            dictionary[rankine] = ZALLATRA.Logic.Model.RevitProxy.DisplayUnitTypeProxy.DUT_RANKINE;
            Autodesk.Revit.DB.ForgeTypeId feetPerMinute = Autodesk.Revit.DB.UnitTypeId.FeetPerMinute;
            dictionary[feetPerMinute] = ZALLATRA.Logic.Model.RevitProxy.DisplayUnitTypeProxy.DUT_FEET_PER_MINUTE;
            Autodesk.Revit.DB.ForgeTypeId metersPerSecond = Autodesk.Revit.DB.UnitTypeId.MetersPerSecond;
            dictionary[metersPerSecond] = ZALLATRA.Logic.Model.RevitProxy.DisplayUnitTypeProxy.DUT_METERS_PER_SECOND;
            Autodesk.Revit.DB.ForgeTypeId centimetersPerMinute = Autodesk.Revit.DB.UnitTypeId.CentimetersPerMinute;
            dictionary[centimetersPerMinute] = ZALLATRA.Logic.Model.RevitProxy.DisplayUnitTypeProxy.DUT_CENTIMETERS_PER_MINUTE;
            Autodesk.Revit.DB.ForgeTypeId cubicFeetPerMinute = Autodesk.Revit.DB.UnitTypeId.CubicFeetPerMinute;
            dictionary[cubicFeetPerMinute] = ZALLATRA.Logic.Model.RevitProxy.DisplayUnitTypeProxy.DUT_CUBIC_FEET_PER_MINUTE;
            Autodesk.Revit.DB.ForgeTypeId litersPerSecond = Autodesk.Revit.DB.UnitTypeId.LitersPerSecond;
            dictionary[litersPerSecond] = ZALLATRA.Logic.Model.RevitProxy.DisplayUnitTypeProxy.DUT_LITERS_PER_SECOND;
            Autodesk.Revit.DB.ForgeTypeId cubicMetersPerSecond = Autodesk.Revit.DB.UnitTypeId.CubicMetersPerSecond;
            dictionary[cubicMetersPerSecond] = ZALLATRA.Logic.Model.RevitProxy.DisplayUnitTypeProxy.DUT_CUBIC_METERS_PER_SECOND;
            Autodesk.Revit.DB.ForgeTypeId cubicMetersPerHour = Autodesk.Revit.DB.UnitTypeId.CubicMetersPerHour;
            dictionary[cubicMetersPerHour] = ZALLATRA.Logic.Model.RevitProxy.DisplayUnitTypeProxy.DUT_CUBIC_METERS_PER_HOUR;
            Autodesk.Revit.DB.ForgeTypeId gallonsUsPerMinute = Autodesk.Revit.DB.UnitTypeId.UsGallonsPerMinute;
            dictionary[gallonsUsPerMinute] = ZALLATRA.Logic.Model.RevitProxy.DisplayUnitTypeProxy.DUT_GALLONS_US_PER_MINUTE;
            Autodesk.Revit.DB.ForgeTypeId gallonsUsPerHour = Autodesk.Revit.DB.UnitTypeId.UsGallonsPerHour;
            dictionary[gallonsUsPerHour] = ZALLATRA.Logic.Model.RevitProxy.DisplayUnitTypeProxy.DUT_GALLONS_US_PER_HOUR;
            Autodesk.Revit.DB.ForgeTypeId amperes = Autodesk.Revit.DB.UnitTypeId.Amperes;
            dictionary[amperes] = ZALLATRA.Logic.Model.RevitProxy.DisplayUnitTypeProxy.DUT_AMPERES;
            Autodesk.Revit.DB.ForgeTypeId kiloamperes = Autodesk.Revit.DB.UnitTypeId.Kiloamperes;
            dictionary[kiloamperes] = ZALLATRA.Logic.Model.RevitProxy.DisplayUnitTypeProxy.DUT_KILOAMPERES;
            Autodesk.Revit.DB.ForgeTypeId milliamperes = Autodesk.Revit.DB.UnitTypeId.Milliamperes;
            dictionary[milliamperes] = ZALLATRA.Logic.Model.RevitProxy.DisplayUnitTypeProxy.DUT_MILLIAMPERES;
            Autodesk.Revit.DB.ForgeTypeId volts = Autodesk.Revit.DB.UnitTypeId.Volts;
            dictionary[volts] = ZALLATRA.Logic.Model.RevitProxy.DisplayUnitTypeProxy.DUT_VOLTS;
            Autodesk.Revit.DB.ForgeTypeId kilovolts = Autodesk.Revit.DB.UnitTypeId.Kilovolts;
            dictionary[kilovolts] = ZALLATRA.Logic.Model.RevitProxy.DisplayUnitTypeProxy.DUT_KILOVOLTS;
            Autodesk.Revit.DB.ForgeTypeId millivolts = Autodesk.Revit.DB.UnitTypeId.Millivolts;
            dictionary[millivolts] = ZALLATRA.Logic.Model.RevitProxy.DisplayUnitTypeProxy.DUT_MILLIVOLTS;
            // Hertz and CyclesPerSecond describe the same frequency, 1 Hz being one cycle per
            // second. They are still separate ids mapped to separate proxies, so the choice a
            // parameter carries survives the mapping.
            Autodesk.Revit.DB.ForgeTypeId hertz = Autodesk.Revit.DB.UnitTypeId.Hertz;
            dictionary[hertz] = ZALLATRA.Logic.Model.RevitProxy.DisplayUnitTypeProxy.DUT_HERTZ;
            Autodesk.Revit.DB.ForgeTypeId cyclesPerSecond = Autodesk.Revit.DB.UnitTypeId.CyclesPerSecond;
            dictionary[cyclesPerSecond] = ZALLATRA.Logic.Model.RevitProxy.DisplayUnitTypeProxy.DUT_CYCLES_PER_SECOND;
            Autodesk.Revit.DB.ForgeTypeId lux = Autodesk.Revit.DB.UnitTypeId.Lux;
            dictionary[lux] = ZALLATRA.Logic.Model.RevitProxy.DisplayUnitTypeProxy.DUT_LUX;
            Autodesk.Revit.DB.ForgeTypeId footcandles = Autodesk.Revit.DB.UnitTypeId.Footcandles;
            dictionary[footcandles] = ZALLATRA.Logic.Model.RevitProxy.DisplayUnitTypeProxy.DUT_FOOTCANDLES;
            Autodesk.Revit.DB.ForgeTypeId footlamberts = Autodesk.Revit.DB.UnitTypeId.Footlamberts;
            dictionary[footlamberts] = ZALLATRA.Logic.Model.RevitProxy.DisplayUnitTypeProxy.DUT_FOOTLAMBERTS;
            Autodesk.Revit.DB.ForgeTypeId candelasPerSquareMeter = Autodesk.Revit.DB.UnitTypeId.CandelasPerSquareMeter;
            dictionary[candelasPerSquareMeter] = ZALLATRA.Logic.Model.RevitProxy.DisplayUnitTypeProxy.DUT_CANDELAS_PER_SQUARE_METER;
            Autodesk.Revit.DB.ForgeTypeId candelas = Autodesk.Revit.DB.UnitTypeId.Candelas;
            dictionary[candelas] = ZALLATRA.Logic.Model.RevitProxy.DisplayUnitTypeProxy.DUT_CANDELAS;
            Autodesk.Revit.DB.ForgeTypeId lumens = Autodesk.Revit.DB.UnitTypeId.Lumens;
            dictionary[lumens] = ZALLATRA.Logic.Model.RevitProxy.DisplayUnitTypeProxy.DUT_LUMENS;
            Autodesk.Revit.DB.ForgeTypeId voltAmperes = Autodesk.Revit.DB.UnitTypeId.VoltAmperes;
            dictionary[voltAmperes] = ZALLATRA.Logic.Model.RevitProxy.DisplayUnitTypeProxy.DUT_VOLT_AMPERES;
            Autodesk.Revit.DB.ForgeTypeId kiloVoltAmperes = Autodesk.Revit.DB.UnitTypeId.KilovoltAmperes;
            dictionary[kiloVoltAmperes] = ZALLATRA.Logic.Model.RevitProxy.DisplayUnitTypeProxy.DUT_KILOVOLT_AMPERES;
            Autodesk.Revit.DB.ForgeTypeId horsePower = Autodesk.Revit.DB.UnitTypeId.Horsepower;
            dictionary[horsePower] = ZALLATRA.Logic.Model.RevitProxy.DisplayUnitTypeProxy.DUT_HORSEPOWER;
            Autodesk.Revit.DB.ForgeTypeId newtons = Autodesk.Revit.DB.UnitTypeId.Newtons;
            dictionary[newtons] = ZALLATRA.Logic.Model.RevitProxy.DisplayUnitTypeProxy.DUT_NEWTONS;
            // The API spells this prefix "deka" and the proxy spells it "DECA". Both mean a factor
            // of ten, so 1 daN is 10 N. The same split recurs in the other dekanewton lines below,
            // where the pairing comes from this line and not from matching names.
            Autodesk.Revit.DB.ForgeTypeId dekanewtons = Autodesk.Revit.DB.UnitTypeId.Dekanewtons;
            dictionary[dekanewtons] = ZALLATRA.Logic.Model.RevitProxy.DisplayUnitTypeProxy.DUT_DECANEWTONS;
            Autodesk.Revit.DB.ForgeTypeId kilonewtons = Autodesk.Revit.DB.UnitTypeId.Kilonewtons;
            dictionary[kilonewtons] = ZALLATRA.Logic.Model.RevitProxy.DisplayUnitTypeProxy.DUT_KILONEWTONS;
            Autodesk.Revit.DB.ForgeTypeId meganewtons = Autodesk.Revit.DB.UnitTypeId.Meganewtons;
            dictionary[meganewtons] = ZALLATRA.Logic.Model.RevitProxy.DisplayUnitTypeProxy.DUT_MEGANEWTONS;
            // One kip is 1,000 pounds-force. Kips and PoundsForce below are distinct ids with
            // distinct proxies, and the per-foot, per-square-foot and moment variants follow the
            // same split.
            Autodesk.Revit.DB.ForgeTypeId kips = Autodesk.Revit.DB.UnitTypeId.Kips;
            dictionary[kips] = ZALLATRA.Logic.Model.RevitProxy.DisplayUnitTypeProxy.DUT_KIPS;
            Autodesk.Revit.DB.ForgeTypeId kilogramsForce = Autodesk.Revit.DB.UnitTypeId.KilogramsForce;
            dictionary[kilogramsForce] = ZALLATRA.Logic.Model.RevitProxy.DisplayUnitTypeProxy.DUT_KILOGRAMS_FORCE;
            Autodesk.Revit.DB.ForgeTypeId tonnesForce = Autodesk.Revit.DB.UnitTypeId.TonnesForce;
            dictionary[tonnesForce] = ZALLATRA.Logic.Model.RevitProxy.DisplayUnitTypeProxy.DUT_TONNES_FORCE;
            Autodesk.Revit.DB.ForgeTypeId poundsForce = Autodesk.Revit.DB.UnitTypeId.PoundsForce;
            dictionary[poundsForce] = ZALLATRA.Logic.Model.RevitProxy.DisplayUnitTypeProxy.DUT_POUNDS_FORCE;
            Autodesk.Revit.DB.ForgeTypeId newtonsPerMeter = Autodesk.Revit.DB.UnitTypeId.NewtonsPerMeter;
            dictionary[newtonsPerMeter] = ZALLATRA.Logic.Model.RevitProxy.DisplayUnitTypeProxy.DUT_NEWTONS_PER_METER;
            Autodesk.Revit.DB.ForgeTypeId dekanewtonsPerMeter = Autodesk.Revit.DB.UnitTypeId.DekanewtonsPerMeter;
            dictionary[dekanewtonsPerMeter] = ZALLATRA.Logic.Model.RevitProxy.DisplayUnitTypeProxy.DUT_DECANEWTONS_PER_METER;
            Autodesk.Revit.DB.ForgeTypeId kilonewtonsPerMeter = Autodesk.Revit.DB.UnitTypeId.KilonewtonsPerMeter;
            dictionary[kilonewtonsPerMeter] = ZALLATRA.Logic.Model.RevitProxy.DisplayUnitTypeProxy.DUT_KILONEWTONS_PER_METER;
            Autodesk.Revit.DB.ForgeTypeId meganewtonsPerMeter = Autodesk.Revit.DB.UnitTypeId.MeganewtonsPerMeter;
            dictionary[meganewtonsPerMeter] = ZALLATRA.Logic.Model.RevitProxy.DisplayUnitTypeProxy.DUT_MEGANEWTONS_PER_METER;
            Autodesk.Revit.DB.ForgeTypeId kipsPerFoot = Autodesk.Revit.DB.UnitTypeId.KipsPerFoot;
            dictionary[kipsPerFoot] = ZALLATRA.Logic.Model.RevitProxy.DisplayUnitTypeProxy.DUT_KIPS_PER_FOOT;
            Autodesk.Revit.DB.ForgeTypeId kilogramsForcePerMeter = Autodesk.Revit.DB.UnitTypeId.KilogramsForcePerMeter;
            dictionary[kilogramsForcePerMeter] = ZALLATRA.Logic.Model.RevitProxy.DisplayUnitTypeProxy.DUT_KILOGRAMS_FORCE_PER_METER;
            Autodesk.Revit.DB.ForgeTypeId tonnesForcePerMeter = Autodesk.Revit.DB.UnitTypeId.TonnesForcePerMeter;
            dictionary[tonnesForcePerMeter] = ZALLATRA.Logic.Model.RevitProxy.DisplayUnitTypeProxy.DUT_TONNES_FORCE_PER_METER;
            Autodesk.Revit.DB.ForgeTypeId poundsForcePerFoot = Autodesk.Revit.DB.UnitTypeId.PoundsForcePerFoot;
            dictionary[poundsForcePerFoot] = ZALLATRA.Logic.Model.RevitProxy.DisplayUnitTypeProxy.DUT_POUNDS_FORCE_PER_FOOT;
            // Newtons per square meter equal pascals (1 N/m² = 1 Pa), but this id maps to its own
            // proxy, not to the one paired with Pascals.
            Autodesk.Revit.DB.ForgeTypeId newtonsPerSquareMeter = Autodesk.Revit.DB.UnitTypeId.NewtonsPerSquareMeter;
            dictionary[newtonsPerSquareMeter] = ZALLATRA.Logic.Model.RevitProxy.DisplayUnitTypeProxy.DUT_NEWTONS_PER_SQUARE_METER;
            Autodesk.Revit.DB.ForgeTypeId dekanewtonsPerSquareMeter = Autodesk.Revit.DB.UnitTypeId.DekanewtonsPerSquareMeter;
            dictionary[dekanewtonsPerSquareMeter] = ZALLATRA.Logic.Model.RevitProxy.DisplayUnitTypeProxy.DUT_DECANEWTONS_PER_SQUARE_METER;
            Autodesk.Revit.DB.ForgeTypeId kilonewtonsPerSquareMeter = Autodesk.Revit.DB.UnitTypeId.KilonewtonsPerSquareMeter;
            dictionary[kilonewtonsPerSquareMeter] = ZALLATRA.Logic.Model.RevitProxy.DisplayUnitTypeProxy.DUT_KILONEWTONS_PER_SQUARE_METER;
            Autodesk.Revit.DB.ForgeTypeId meganewtonsPerSquareMeter = Autodesk.Revit.DB.UnitTypeId.MeganewtonsPerSquareMeter;
            dictionary[meganewtonsPerSquareMeter] = ZALLATRA.Logic.Model.RevitProxy.DisplayUnitTypeProxy.DUT_MEGANEWTONS_PER_SQUARE_METER;
            Autodesk.Revit.DB.ForgeTypeId kipsPerSquareFoot = Autodesk.Revit.DB.UnitTypeId.KipsPerSquareFoot;
            dictionary[kipsPerSquareFoot] = ZALLATRA.Logic.Model.RevitProxy.DisplayUnitTypeProxy.DUT_KIPS_PER_SQUARE_FOOT;
            Autodesk.Revit.DB.ForgeTypeId kilogramsForcePerSquareMeter = Autodesk.Revit.DB.UnitTypeId.KilogramsForcePerSquareMeter;
            dictionary[kilogramsForcePerSquareMeter] = ZALLATRA.Logic.Model.RevitProxy.DisplayUnitTypeProxy.DUT_KILOGRAMS_FORCE_PER_SQUARE_METER;
            Autodesk.Revit.DB.ForgeTypeId tonnesForcePerSquareMeter = Autodesk.Revit.DB.UnitTypeId.TonnesForcePerSquareMeter;
            dictionary[tonnesForcePerSquareMeter] = ZALLATRA.Logic.Model.RevitProxy.DisplayUnitTypeProxy.DUT_TONNES_FORCE_PER_SQUARE_METER;
            Autodesk.Revit.DB.ForgeTypeId poundsForcePerSquareFoot = Autodesk.Revit.DB.UnitTypeId.PoundsForcePerSquareFoot;
            dictionary[poundsForcePerSquareFoot] = ZALLATRA.Logic.Model.RevitProxy.DisplayUnitTypeProxy.DUT_POUNDS_FORCE_PER_SQUARE_FOOT;
            Autodesk.Revit.DB.ForgeTypeId newtonMeters = Autodesk.Revit.DB.UnitTypeId.NewtonMeters;
            dictionary[newtonMeters] = ZALLATRA.Logic.Model.RevitProxy.DisplayUnitTypeProxy.DUT_NEWTON_METERS;
            Autodesk.Revit.DB.ForgeTypeId dekanewtonMeters = Autodesk.Revit.DB.UnitTypeId.DekanewtonMeters;
            dictionary[dekanewtonMeters] = ZALLATRA.Logic.Model.RevitProxy.DisplayUnitTypeProxy.DUT_DECANEWTON_METERS;
            Autodesk.Revit.DB.ForgeTypeId kilonewtonMeters = Autodesk.Revit.DB.UnitTypeId.KilonewtonMeters;
            dictionary[kilonewtonMeters] = ZALLATRA.Logic.Model.RevitProxy.DisplayUnitTypeProxy.DUT_KILONEWTON_METERS;
            Autodesk.Revit.DB.ForgeTypeId meganewtonMeters = Autodesk.Revit.DB.UnitTypeId.MeganewtonMeters;
            dictionary[meganewtonMeters] = ZALLATRA.Logic.Model.RevitProxy.DisplayUnitTypeProxy.DUT_MEGANEWTON_METERS;
            Autodesk.Revit.DB.ForgeTypeId kipFeet = Autodesk.Revit.DB.UnitTypeId.KipFeet;
            dictionary[kipFeet] = ZALLATRA.Logic.Model.RevitProxy.DisplayUnitTypeProxy.DUT_KIP_FEET;
            Autodesk.Revit.DB.ForgeTypeId kilogramForceMeters = Autodesk.Revit.DB.UnitTypeId.KilogramForceMeters;
            dictionary[kilogramForceMeters] = ZALLATRA.Logic.Model.RevitProxy.DisplayUnitTypeProxy.DUT_KILOGRAM_FORCE_METERS;
            Autodesk.Revit.DB.ForgeTypeId tonneForceMeters = Autodesk.Revit.DB.UnitTypeId.TonneForceMeters;
            dictionary[tonneForceMeters] = ZALLATRA.Logic.Model.RevitProxy.DisplayUnitTypeProxy.DUT_TONNE_FORCE_METERS;
            Autodesk.Revit.DB.ForgeTypeId poundForceFeet = Autodesk.Revit.DB.UnitTypeId.PoundForceFeet;
            dictionary[poundForceFeet] = ZALLATRA.Logic.Model.RevitProxy.DisplayUnitTypeProxy.DUT_POUND_FORCE_FEET;
            Autodesk.Revit.DB.ForgeTypeId metersPerKilonewton = Autodesk.Revit.DB.UnitTypeId.MetersPerKilonewton;
            dictionary[metersPerKilonewton] = ZALLATRA.Logic.Model.RevitProxy.DisplayUnitTypeProxy.DUT_METERS_PER_KILONEWTON;
            Autodesk.Revit.DB.ForgeTypeId feetPerKip = Autodesk.Revit.DB.UnitTypeId.FeetPerKip;
            dictionary[feetPerKip] = ZALLATRA.Logic.Model.RevitProxy.DisplayUnitTypeProxy.DUT_FEET_PER_KIP;
            Autodesk.Revit.DB.ForgeTypeId squareMetersPerKilonewton = Autodesk.Revit.DB.UnitTypeId.SquareMetersPerKilonewton;
            dictionary[squareMetersPerKilonewton] = ZALLATRA.Logic.Model.RevitProxy.DisplayUnitTypeProxy.DUT_SQUARE_METERS_PER_KILONEWTON;
            Autodesk.Revit.DB.ForgeTypeId squareFeetPerKip = Autodesk.Revit.DB.UnitTypeId.SquareFeetPerKip;
            dictionary[squareFeetPerKip] = ZALLATRA.Logic.Model.RevitProxy.DisplayUnitTypeProxy.DUT_SQUARE_FEET_PER_KIP;
            Autodesk.Revit.DB.ForgeTypeId cubicMetersPerKilonewton = Autodesk.Revit.DB.UnitTypeId.CubicMetersPerKilonewton;
            dictionary[cubicMetersPerKilonewton] = ZALLATRA.Logic.Model.RevitProxy.DisplayUnitTypeProxy.DUT_CUBIC_METERS_PER_KILONEWTON;
            Autodesk.Revit.DB.ForgeTypeId cubicFeetPerKip = Autodesk.Revit.DB.UnitTypeId.CubicFeetPerKip;
            dictionary[cubicFeetPerKip] = ZALLATRA.Logic.Model.RevitProxy.DisplayUnitTypeProxy.DUT_CUBIC_FEET_PER_KIP;
            Autodesk.Revit.DB.ForgeTypeId inverseKilonewtons = Autodesk.Revit.DB.UnitTypeId.InverseKilonewtons;
            dictionary[inverseKilonewtons] = ZALLATRA.Logic.Model.RevitProxy.DisplayUnitTypeProxy.DUT_INVERSE_KILONEWTONS;
            Autodesk.Revit.DB.ForgeTypeId inverseKips = Autodesk.Revit.DB.UnitTypeId.InverseKips;
            dictionary[inverseKips] = ZALLATRA.Logic.Model.RevitProxy.DisplayUnitTypeProxy.DUT_INVERSE_KIPS;
            // As with the inches-of-water line, the proxy names for feet of water, here and on the
            // next pair, leave out the reference temperature the API ids name.
            Autodesk.Revit.DB.ForgeTypeId feetOfWater39_2DegreesFahrenheitPer100Feet = Autodesk.Revit.DB.UnitTypeId.FeetOfWater39_2DegreesFahrenheitPer100Feet;
            dictionary[feetOfWater39_2DegreesFahrenheitPer100Feet] = ZALLATRA.Logic.Model.RevitProxy.DisplayUnitTypeProxy.DUT_FEET_OF_WATER_PER_100FT;
            Autodesk.Revit.DB.ForgeTypeId feetOfWater39_2DegreesFahrenheit = Autodesk.Revit.DB.UnitTypeId.FeetOfWater39_2DegreesFahrenheit;
            dictionary[feetOfWater39_2DegreesFahrenheit] = ZALLATRA.Logic.Model.RevitProxy.DisplayUnitTypeProxy.DUT_FEET_OF_WATER;
            Autodesk.Revit.DB.ForgeTypeId pascalSeconds = Autodesk.Revit.DB.UnitTypeId.PascalSeconds;
            dictionary[pascalSeconds] = ZALLATRA.Logic.Model.RevitProxy.DisplayUnitTypeProxy.DUT_PASCAL_SECONDS;
            Autodesk.Revit.DB.ForgeTypeId poundsMassPerFootSecond = Autodesk.Revit.DB.UnitTypeId.PoundsMassPerFootSecond;
            dictionary[poundsMassPerFootSecond] = ZALLATRA.Logic.Model.RevitProxy.DisplayUnitTypeProxy.DUT_POUNDS_MASS_PER_FOOT_SECOND;
            Autodesk.Revit.DB.ForgeTypeId centipoises = Autodesk.Revit.DB.UnitTypeId.Centipoises;
            dictionary[centipoises] = ZALLATRA.Logic.Model.RevitProxy.DisplayUnitTypeProxy.DUT_CENTIPOISES;
            Autodesk.Revit.DB.ForgeTypeId feetPerSecond = Autodesk.Revit.DB.UnitTypeId.FeetPerSecond;
            dictionary[feetPerSecond] = ZALLATRA.Logic.Model.RevitProxy.DisplayUnitTypeProxy.DUT_FEET_PER_SECOND;
            Autodesk.Revit.DB.ForgeTypeId kipsPerSquareInch = Autodesk.Revit.DB.UnitTypeId.KipsPerSquareInch;
            dictionary[kipsPerSquareInch] = ZALLATRA.Logic.Model.RevitProxy.DisplayUnitTypeProxy.DUT_KIPS_PER_SQUARE_INCH;
            Autodesk.Revit.DB.ForgeTypeId kilonewtonsPerCubicMeter = Autodesk.Revit.DB.UnitTypeId.KilonewtonsPerCubicMeter;
            dictionary[kilonewtonsPerCubicMeter] = ZALLATRA.Logic.Model.RevitProxy.DisplayUnitTypeProxy.DUT_KILONEWTONS_PER_CUBIC_METER;
            Autodesk.Revit.DB.ForgeTypeId poundsForcePerCubicFoot = Autodesk.Revit.DB.UnitTypeId.PoundsForcePerCubicFoot;
            dictionary[poundsForcePerCubicFoot] = ZALLATRA.Logic.Model.RevitProxy.DisplayUnitTypeProxy.DUT_POUNDS_FORCE_PER_CUBIC_FOOT;
            Autodesk.Revit.DB.ForgeTypeId kipsPerCubicInch = Autodesk.Revit.DB.UnitTypeId.KipsPerCubicInch;
            dictionary[kipsPerCubicInch] = ZALLATRA.Logic.Model.RevitProxy.DisplayUnitTypeProxy.DUT_KIPS_PER_CUBIC_INCH;
            // Inverse temperature units have no offset, only the scale between degree sizes. A
            // coefficient of 1 per °C is 1/1.8, about 0.556, per °F. The two ids stay separate
            // keys with separate proxies.
            Autodesk.Revit.DB.ForgeTypeId inverseDegreesFahrenheit = Autodesk.Revit.DB.UnitTypeId.InverseDegreesFahrenheit;
            dictionary[inverseDegreesFahrenheit] = ZALLATRA.Logic.Model.RevitProxy.DisplayUnitTypeProxy.DUT_INVERSE_FAHRENHEIT;
            Autodesk.Revit.DB.ForgeTypeId inverseDegreesCelsius = Autodesk.Revit.DB.UnitTypeId.InverseDegreesCelsius;
            dictionary[inverseDegreesCelsius] = ZALLATRA.Logic.Model.RevitProxy.DisplayUnitTypeProxy.DUT_INVERSE_CELSIUS;
            Autodesk.Revit.DB.ForgeTypeId newtonMetersPerMeter = Autodesk.Revit.DB.UnitTypeId.NewtonMetersPerMeter;
            dictionary[newtonMetersPerMeter] = ZALLATRA.Logic.Model.RevitProxy.DisplayUnitTypeProxy.DUT_NEWTON_METERS_PER_METER;
            Autodesk.Revit.DB.ForgeTypeId dekanewtonMetersPerMeter = Autodesk.Revit.DB.UnitTypeId.DekanewtonMetersPerMeter;
            dictionary[dekanewtonMetersPerMeter] = ZALLATRA.Logic.Model.RevitProxy.DisplayUnitTypeProxy.DUT_DECANEWTON_METERS_PER_METER;
            Autodesk.Revit.DB.ForgeTypeId kilonewtonMetersPerMeter = Autodesk.Revit.DB.UnitTypeId.KilonewtonMetersPerMeter;
            dictionary[kilonewtonMetersPerMeter] = ZALLATRA.Logic.Model.RevitProxy.DisplayUnitTypeProxy.DUT_KILONEWTON_METERS_PER_METER;
            Autodesk.Revit.DB.ForgeTypeId meganewtonMetersPerMeter = Autodesk.Revit.DB.UnitTypeId.MeganewtonMetersPerMeter;
            dictionary[meganewtonMetersPerMeter] = ZALLATRA.Logic.Model.RevitProxy.DisplayUnitTypeProxy.DUT_MEGANEWTON_METERS_PER_METER;
            Autodesk.Revit.DB.ForgeTypeId kipFeetPerFoot = Autodesk.Revit.DB.UnitTypeId.KipFeetPerFoot;
            dictionary[kipFeetPerFoot] = ZALLATRA.Logic.Model.RevitProxy.DisplayUnitTypeProxy.DUT_KIP_FEET_PER_FOOT;
            Autodesk.Revit.DB.ForgeTypeId kilogramForceMetersPerMeter = Autodesk.Revit.DB.UnitTypeId.KilogramForceMetersPerMeter;
            dictionary[kilogramForceMetersPerMeter] = ZALLATRA.Logic.Model.RevitProxy.DisplayUnitTypeProxy.DUT_KILOGRAM_FORCE_METERS_PER_METER;
            Autodesk.Revit.DB.ForgeTypeId tonneForceMetersPerMeter = Autodesk.Revit.DB.UnitTypeId.TonneForceMetersPerMeter;
            dictionary[tonneForceMetersPerMeter] = ZALLATRA.Logic.Model.RevitProxy.DisplayUnitTypeProxy.DUT_TONNE_FORCE_METERS_PER_METER;
            Autodesk.Revit.DB.ForgeTypeId poundForceFeetPerFoot = Autodesk.Revit.DB.UnitTypeId.PoundForceFeetPerFoot;
            dictionary[poundForceFeetPerFoot] = ZALLATRA.Logic.Model.RevitProxy.DisplayUnitTypeProxy.DUT_POUND_FORCE_FEET_PER_FOOT;
            Autodesk.Revit.DB.ForgeTypeId poundsMassPerFootHour = Autodesk.Revit.DB.UnitTypeId.PoundsMassPerFootHour;
            dictionary[poundsMassPerFootHour] = ZALLATRA.Logic.Model.RevitProxy.DisplayUnitTypeProxy.DUT_POUND_MASS_PER_FOOT_HOUR;
            Autodesk.Revit.DB.ForgeTypeId kipsPerInch = Autodesk.Revit.DB.UnitTypeId.KipsPerInch;
            dictionary[kipsPerInch] = ZALLATRA.Logic.Model.RevitProxy.DisplayUnitTypeProxy.DUT_KIPS_PER_INCH;
            Autodesk.Revit.DB.ForgeTypeId kipsPerCubicFoot = Autodesk.Revit.DB.UnitTypeId.KipsPerCubicFoot;
            dictionary[kipsPerCubicFoot] = ZALLATRA.Logic.Model.RevitProxy.DisplayUnitTypeProxy.DUT_KIPS_PER_CUBIC_FOOT;
            Autodesk.Revit.DB.ForgeTypeId kipFeetPerDegree = Autodesk.Revit.DB.UnitTypeId.KipFeetPerDegree;
            dictionary[kipFeetPerDegree] = ZALLATRA.Logic.Model.RevitProxy.DisplayUnitTypeProxy.DUT_KIP_FEET_PER_DEGREE;
            Autodesk.Revit.DB.ForgeTypeId kilonewtonMetersPerDegree = Autodesk.Revit.DB.UnitTypeId.KilonewtonMetersPerDegree;
            dictionary[kilonewtonMetersPerDegree] = ZALLATRA.Logic.Model.RevitProxy.DisplayUnitTypeProxy.DUT_KILONEWTON_METERS_PER_DEGREE;
            Autodesk.Revit.DB.ForgeTypeId kipFeetPerDegreePerFoot = Autodesk.Revit.DB.UnitTypeId.KipFeetPerDegreePerFoot;
            dictionary[kipFeetPerDegreePerFoot] = ZALLATRA.Logic.Model.RevitProxy.DisplayUnitTypeProxy.DUT_KIP_FEET_PER_DEGREE_PER_FOOT;
            Autodesk.Revit.DB.ForgeTypeId kilonewtonMetersPerDegreePerMeter = Autodesk.Revit.DB.UnitTypeId.KilonewtonMetersPerDegreePerMeter;
            dictionary[kilonewtonMetersPerDegreePerMeter] = ZALLATRA.Logic.Model.RevitProxy.DisplayUnitTypeProxy.DUT_KILONEWTON_METERS_PER_DEGREE_PER_METER;
            Autodesk.Revit.DB.ForgeTypeId wattsPerSquareMeterKelvin = Autodesk.Revit.DB.UnitTypeId.WattsPerSquareMeterKelvin;
            dictionary[wattsPerSquareMeterKelvin] = ZALLATRA.Logic.Model.RevitProxy.DisplayUnitTypeProxy.DUT_WATTS_PER_SQUARE_METER_KELVIN;
            Autodesk.Revit.DB.ForgeTypeId britishThermalUnitsPerHourSquareFootDegreeFahrenheit = Autodesk.Revit.DB.UnitTypeId.BritishThermalUnitsPerHourSquareFootDegreeFahrenheit;
            dictionary[britishThermalUnitsPerHourSquareFootDegreeFahrenheit] = ZALLATRA.Logic.Model.RevitProxy.DisplayUnitTypeProxy.DUT_BTUS_PER_HOUR_SQUARE_FOOT_FAHRENHEIT;
            Autodesk.Revit.DB.ForgeTypeId cubicFeetPerMinuteSquareFoot = Autodesk.Revit.DB.UnitTypeId.CubicFeetPerMinuteSquareFoot;
            dictionary[cubicFeetPerMinuteSquareFoot] = ZALLATRA.Logic.Model.RevitProxy.DisplayUnitTypeProxy.DUT_CUBIC_FEET_PER_MINUTE_SQUARE_FOOT;
            Autodesk.Revit.DB.ForgeTypeId litersPerSecondSquareMeter = Autodesk.Revit.DB.UnitTypeId.LitersPerSecondSquareMeter;
            dictionary[litersPerSecondSquareMeter] = ZALLATRA.Logic.Model.RevitProxy.DisplayUnitTypeProxy.DUT_LITER_PER_SECOND_SQUARE_METER;
            Autodesk.Revit.DB.ForgeTypeId ratioTo10 = Autodesk.Revit.DB.UnitTypeId.RatioTo10;
            dictionary[ratioTo10] = ZALLATRA.Logic.Model.RevitProxy.DisplayUnitTypeProxy.DUT_X_1_10;
            Autodesk.Revit.DB.ForgeTypeId ratioTo12 = Autodesk.Revit.DB.UnitTypeId.RatioTo12;
            dictionary[ratioTo12] = ZALLATRA.Logic.Model.RevitProxy.DisplayUnitTypeProxy.DUT_X_1_12;
            Autodesk.Revit.DB.ForgeTypeId slopeDegrees = Autodesk.Revit.DB.UnitTypeId.SlopeDegrees;
            dictionary[slopeDegrees] = ZALLATRA.Logic.Model.RevitProxy.DisplayUnitTypeProxy.DUT_SLOPE_DEGREES;
            // The rise-over-run formats share one idea but are separate ids. A rise of 6 in over a
            // 12 in run is the same slope as 500 mm over 1000 mm, since both are 0.5.
            // RiseDividedBy12Inches, RiseDividedBy1Foot, RiseDividedBy1000Millimeters,
            // RiseDividedBy120Inches and RiseDividedBy10Feet each keep their own proxy because the
            // displayed number depends on the run.
            Autodesk.Revit.DB.ForgeTypeId riseDividedBy12Inches = Autodesk.Revit.DB.UnitTypeId.RiseDividedBy12Inches;
            dictionary[riseDividedBy12Inches] = ZALLATRA.Logic.Model.RevitProxy.DisplayUnitTypeProxy.DUT_RISE_OVER_12_INCHES;
            Autodesk.Revit.DB.ForgeTypeId riseDividedBy1Foot = Autodesk.Revit.DB.UnitTypeId.RiseDividedBy1Foot;
            dictionary[riseDividedBy1Foot] = ZALLATRA.Logic.Model.RevitProxy.DisplayUnitTypeProxy.DUT_RISE_OVER_FOOT;
            Autodesk.Revit.DB.ForgeTypeId riseDividedBy1000Millimeters = Autodesk.Revit.DB.UnitTypeId.RiseDividedBy1000Millimeters;
            dictionary[riseDividedBy1000Millimeters] = ZALLATRA.Logic.Model.RevitProxy.DisplayUnitTypeProxy.DUT_RISE_DIV1000_MM;
            Autodesk.Revit.DB.ForgeTypeId wattsPerCubicFoot = Autodesk.Revit.DB.UnitTypeId.WattsPerCubicFoot;
            dictionary[wattsPerCubicFoot] = ZALLATRA.Logic.Model.RevitProxy.DisplayUnitTypeProxy.DUT_WATTS_PER_CUBIC_FOOT;
            Autodesk.Revit.DB.ForgeTypeId wattsPerCubicMeter = Autodesk.Revit.DB.UnitTypeId.WattsPerCubicMeter;
            dictionary[wattsPerCubicMeter] = ZALLATRA.Logic.Model.RevitProxy.DisplayUnitTypeProxy.DUT_WATTS_PER_CUBIC_METER;
            Autodesk.Revit.DB.ForgeTypeId btusPerHourSquareFoot = Autodesk.Revit.DB.UnitTypeId.BritishThermalUnitsPerHourSquareFoot;
            dictionary[btusPerHourSquareFoot] = ZALLATRA.Logic.Model.RevitProxy.DisplayUnitTypeProxy.DUT_BTUS_PER_HOUR_SQUARE_FOOT;
            Autodesk.Revit.DB.ForgeTypeId btusPerHourCubicFoot = Autodesk.Revit.DB.UnitTypeId.BritishThermalUnitsPerHourCubicFoot;
            dictionary[btusPerHourCubicFoot] = ZALLATRA.Logic.Model.RevitProxy.DisplayUnitTypeProxy.DUT_BTUS_PER_HOUR_CUBIC_FOOT;
            Autodesk.Revit.DB.ForgeTypeId tonsOfRefrigeration = Autodesk.Revit.DB.UnitTypeId.TonsOfRefrigeration;
            dictionary[tonsOfRefrigeration] = ZALLATRA.Logic.Model.RevitProxy.DisplayUnitTypeProxy.DUT_TONS_OF_REFRIGERATION;
            Autodesk.Revit.DB.ForgeTypeId cubicFeetPerMinuteCubicFoot = Autodesk.Revit.DB.UnitTypeId.CubicFeetPerMinuteCubicFoot;
            dictionary[cubicFeetPerMinuteCubicFoot] = ZALLATRA.Logic.Model.RevitProxy.DisplayUnitTypeProxy.DUT_CUBIC_FEET_PER_MINUTE_PER_CUBIC_FOOT;
            Autodesk.Revit.DB.ForgeTypeId litersPerSecondCubicMeter = Autodesk.Revit.DB.UnitTypeId.LitersPerSecondCubicMeter;
            dictionary[litersPerSecondCubicMeter] = ZALLATRA.Logic.Model.RevitProxy.DisplayUnitTypeProxy.DUT_LITERS_PER_SECOND_PER_CUBIC_METER;
            Autodesk.Revit.DB.ForgeTypeId cubicFeetPerMinuteTonOfRefrigeration = Autodesk.Revit.DB.UnitTypeId.CubicFeetPerMinuteTonOfRefrigeration;
            dictionary[cubicFeetPerMinuteTonOfRefrigeration] = ZALLATRA.Logic.Model.RevitProxy.DisplayUnitTypeProxy.DUT_CUBIC_FEET_PER_MINUTE_PER_TON_OF_REFRIGERATION;
            Autodesk.Revit.DB.ForgeTypeId litersPerSecondKilowatt = Autodesk.Revit.DB.UnitTypeId.LitersPerSecondKilowatt;
            dictionary[litersPerSecondKilowatt] = ZALLATRA.Logic.Model.RevitProxy.DisplayUnitTypeProxy.DUT_LITER_PER_SECOND_PER_KILOWATT;
            Autodesk.Revit.DB.ForgeTypeId squareFeetPerTonOfRefrigeration = Autodesk.Revit.DB.UnitTypeId.SquareFeetPerTonOfRefrigeration;
            dictionary[squareFeetPerTonOfRefrigeration] = ZALLATRA.Logic.Model.RevitProxy.DisplayUnitTypeProxy.DUT_SQUARE_FEET_PER_TON_OF_REFRIGERATION;
            Autodesk.Revit.DB.ForgeTypeId squareMetersPerKilowatt = Autodesk.Revit.DB.UnitTypeId.SquareMetersPerKilowatt;
            dictionary[squareMetersPerKilowatt] = ZALLATRA.Logic.Model.RevitProxy.DisplayUnitTypeProxy.DUT_SQUARE_METERS_PER_KILOWATT;
            Autodesk.Revit.DB.ForgeTypeId currency = Autodesk.Revit.DB.UnitTypeId.Currency;
            dictionary[currency] = ZALLATRA.Logic.Model.RevitProxy.DisplayUnitTypeProxy.DUT_CURRENCY;
            Autodesk.Revit.DB.ForgeTypeId lumensPerWatt = Autodesk.Revit.DB.UnitTypeId.LumensPerWatt;
            dictionary[lumensPerWatt] = ZALLATRA.Logic.Model.RevitProxy.DisplayUnitTypeProxy.DUT_LUMENS_PER_WATT;
            Autodesk.Revit.DB.ForgeTypeId squareFeetPer1000britishThermalUnitsPerHour = Autodesk.Revit.DB.UnitTypeId.SquareFeetPer1000BritishThermalUnitsPerHour;
            dictionary[squareFeetPer1000britishThermalUnitsPerHour] = ZALLATRA.Logic.Model.RevitProxy.DisplayUnitTypeProxy.DUT_SQUARE_FEET_PER_1000BTUS_PER_HOUR;
            Autodesk.Revit.DB.ForgeTypeId kilonewtonsPerSquareCentimeter = Autodesk.Revit.DB.UnitTypeId.KilonewtonsPerSquareCentimeter;
            dictionary[kilonewtonsPerSquareCentimeter] = ZALLATRA.Logic.Model.RevitProxy.DisplayUnitTypeProxy.DUT_KILONEWTONS_PER_SQUARE_CENTIMETER;
            // NewtonsPerSquareMillimeter is numerically equal to megapascals (1 N/mm² = 1 MPa),
            // and kilonewtons per square centimeter above are 10 MPa per unit. Each keeps its own
            // proxy, so a stress shown as 235 N/mm² is not relabelled as 235 MPa.
            Autodesk.Revit.DB.ForgeTypeId newtonsPerSquareMillimeter = Autodesk.Revit.DB.UnitTypeId.NewtonsPerSquareMillimeter;
            dictionary[newtonsPerSquareMillimeter] = ZALLATRA.Logic.Model.RevitProxy.DisplayUnitTypeProxy.DUT_NEWTONS_PER_SQUARE_MILLIMETER;
            Autodesk.Revit.DB.ForgeTypeId kilonewtonsPerSquareMillimeter = Autodesk.Revit.DB.UnitTypeId.KilonewtonsPerSquareMillimeter;
            dictionary[kilonewtonsPerSquareMillimeter] = ZALLATRA.Logic.Model.RevitProxy.DisplayUnitTypeProxy.DUT_KILONEWTONS_PER_SQUARE_MILLIMETER;
            Autodesk.Revit.DB.ForgeTypeId riseDividedBy120Inches = Autodesk.Revit.DB.UnitTypeId.RiseDividedBy120Inches;
            dictionary[riseDividedBy120Inches] = ZALLATRA.Logic.Model.RevitProxy.DisplayUnitTypeProxy.DUT_RISE_OVER120_INCHES;
            Autodesk.Revit.DB.ForgeTypeId ratioTo1 = Autodesk.Revit.DB.UnitTypeId.RatioTo1;
            dictionary[ratioTo1] = ZALLATRA.Logic.Model.RevitProxy.DisplayUnitTypeProxy.DUT_X_1_1;
            Autodesk.Revit.DB.ForgeTypeId riseDividedBy10Feet = Autodesk.Revit.DB.UnitTypeId.RiseDividedBy10Feet;
            dictionary[riseDividedBy10Feet] = ZALLATRA.Logic.Model.RevitProxy.DisplayUnitTypeProxy.DUT_RISE_OVER10_FEET;
            Autodesk.Revit.DB.ForgeTypeId hourSquareFootDegreesFahrenheitPerBritishThermalUnit = Autodesk.Revit.DB.UnitTypeId.HourSquareFootDegreesFahrenheitPerBritishThermalUnit;
            dictionary[hourSquareFootDegreesFahrenheitPerBritishThermalUnit] = ZALLATRA.Logic.Model.RevitProxy.DisplayUnitTypeProxy.DUT_FAHRENHEIT_HOUR_SQUARE_FOOT_PER_BTU;
            // The API id names kelvins and the proxy names Celsius. A step of one kelvin equals a
            // step of one degree Celsius, so a thermal resistance has the same number in m²·K/W
            // and in m²·°C/W. No offset is involved: 0.25 m²·K/W is 0.25 m²·°C/W.
            Autodesk.Revit.DB.ForgeTypeId squareMeterKelvinsPerWatt = Autodesk.Revit.DB.UnitTypeId.SquareMeterKelvinsPerWatt;
            dictionary[squareMeterKelvinsPerWatt] = ZALLATRA.Logic.Model.RevitProxy.DisplayUnitTypeProxy.DUT_CELSIUS_SQUARE_METER_PER_WATT;
            Autodesk.Revit.DB.ForgeTypeId britishThermalUnitsPerDegreeFahrenheit = Autodesk.Revit.DB.UnitTypeId.BritishThermalUnitsPerDegreeFahrenheit;
            dictionary[britishThermalUnitsPerDegreeFahrenheit] = ZALLATRA.Logic.Model.RevitProxy.DisplayUnitTypeProxy.DUT_BTUS_PER_FAHRENHEIT;
            Autodesk.Revit.DB.ForgeTypeId joulesPerKelvin = Autodesk.Revit.DB.UnitTypeId.JoulesPerKelvin;
            dictionary[joulesPerKelvin] = ZALLATRA.Logic.Model.RevitProxy.DisplayUnitTypeProxy.DUT_JOULES_PER_KELVIN;
            Autodesk.Revit.DB.ForgeTypeId kilojoulesPerKelvin = Autodesk.Revit.DB.UnitTypeId.KilojoulesPerKelvin;
            dictionary[kilojoulesPerKelvin] = ZALLATRA.Logic.Model.RevitProxy.DisplayUnitTypeProxy.DUT_KILOJOULES_PER_KELVIN;
            Autodesk.Revit.DB.ForgeTypeId kilograms = Autodesk.Revit.DB.UnitTypeId.Kilograms;
            dictionary[kilograms] = ZALLATRA.Logic.Model.RevitProxy.DisplayUnitTypeProxy.DUT_KILOGRAMS;
            // Tonnes (1,000 kg) and UsTonnesMass near the end (the US ton of 2,000 lb, about 907.2
            // kg) are different masses with different proxies. Mapping one to the other would
            // shift values by about ten percent, since 1,000 / 907.2 is about 1.10.
            Autodesk.Revit.DB.ForgeTypeId tonnes = Autodesk.Revit.DB.UnitTypeId.Tonnes;
            dictionary[tonnes] = ZALLATRA.Logic.Model.RevitProxy.DisplayUnitTypeProxy.DUT_TONNES;
            Autodesk.Revit.DB.ForgeTypeId poundsMass = Autodesk.Revit.DB.UnitTypeId.PoundsMass;
            dictionary[poundsMass] = ZALLATRA.Logic.Model.RevitProxy.DisplayUnitTypeProxy.DUT_POUND_MASS;
            Autodesk.Revit.DB.ForgeTypeId metersPerSecondSquared = Autodesk.Revit.DB.UnitTypeId.MetersPerSecondSquared;
            dictionary[metersPerSecondSquared] = ZALLATRA.Logic.Model.RevitProxy.DisplayUnitTypeProxy.DUT_METERS_PER_SECOND_SQUARED;
            Autodesk.Revit.DB.ForgeTypeId kilometersPerSecondSquared = Autodesk.Revit.DB.UnitTypeId.KilometersPerSecondSquared;
            dictionary[kilometersPerSecondSquared] = ZALLATRA.Logic.Model.RevitProxy.DisplayUnitTypeProxy.DUT_KILOMETERS_PER_SECOND_SQUARED;
            Autodesk.Revit.DB.ForgeTypeId inchesPerSecondSquared = Autodesk.Revit.DB.UnitTypeId.InchesPerSecondSquared;
            dictionary[inchesPerSecondSquared] = ZALLATRA.Logic.Model.RevitProxy.DisplayUnitTypeProxy.DUT_INCHES_PER_SECOND_SQUARED;
            Autodesk.Revit.DB.ForgeTypeId feetPerSecondSquared = Autodesk.Revit.DB.UnitTypeId.FeetPerSecondSquared;
            dictionary[feetPerSecondSquared] = ZALLATRA.Logic.Model.RevitProxy.DisplayUnitTypeProxy.DUT_FEET_PER_SECOND_SQUARED;
            Autodesk.Revit.DB.ForgeTypeId milesPerSecondSquared = Autodesk.Revit.DB.UnitTypeId.MilesPerSecondSquared;
            dictionary[milesPerSecondSquared] = ZALLATRA.Logic.Model.RevitProxy.DisplayUnitTypeProxy.DUT_MILES_PER_SECOND_SQUARED;
            // The fourth-power lengths scale by the fourth power of the length ratio. One foot
            // being 12 inches, 1 ft⁴ is 12⁴ = 20,736 in⁴. Each length base keeps its own proxy.
            Autodesk.Revit.DB.ForgeTypeId feetToTheFourthPower = Autodesk.Revit.DB.UnitTypeId.FeetToTheFourthPower;
            dictionary[feetToTheFourthPower] = ZALLATRA.Logic.Model.RevitProxy.DisplayUnitTypeProxy.DUT_FEET_TO_THE_FOURTH_POWER;
            Autodesk.Revit.DB.ForgeTypeId inchesToTheFourthPower = Autodesk.Revit.DB.UnitTypeId.InchesToTheFourthPower;
            dictionary[inchesToTheFourthPower] = ZALLATRA.Logic.Model.RevitProxy.DisplayUnitTypeProxy.DUT_INCHES_TO_THE_FOURTH_POWER;
            Autodesk.Revit.DB.ForgeTypeId millimetersToTheFourthPower = Autodesk.Revit.DB.UnitTypeId.MillimetersToTheFourthPower;
            dictionary[millimetersToTheFourthPower] = ZALLATRA.Logic.Model.RevitProxy.DisplayUnitTypeProxy.DUT_MILLIMETERS_TO_THE_FOURTH_POWER;
            Autodesk.Revit.DB.ForgeTypeId centimetersToTheFourthPower = Autodesk.Revit.DB.UnitTypeId.CentimetersToTheFourthPower;
            dictionary[centimetersToTheFourthPower] = ZALLATRA.Logic.Model.RevitProxy.DisplayUnitTypeProxy.DUT_CENTIMETERS_TO_THE_FOURTH_POWER;
            Autodesk.Revit.DB.ForgeTypeId metersToTheFourthPower = Autodesk.Revit.DB.UnitTypeId.MetersToTheFourthPower;
            dictionary[metersToTheFourthPower] = ZALLATRA.Logic.Model.RevitProxy.DisplayUnitTypeProxy.DUT_METERS_TO_THE_FOURTH_POWER;
            // The sixth-power lengths scale by the sixth power of the length ratio, so 1 ft⁶ is
            // 12⁶ = 2,985,984 in⁶.
            Autodesk.Revit.DB.ForgeTypeId feetToTheSixthPower = Autodesk.Revit.DB.UnitTypeId.FeetToTheSixthPower;
            dictionary[feetToTheSixthPower] = ZALLATRA.Logic.Model.RevitProxy.DisplayUnitTypeProxy.DUT_FEET_TO_THE_SIXTH_POWER;
            Autodesk.Revit.DB.ForgeTypeId inchesToTheSixthPower = Autodesk.Revit.DB.UnitTypeId.InchesToTheSixthPower;
            dictionary[inchesToTheSixthPower] = ZALLATRA.Logic.Model.RevitProxy.DisplayUnitTypeProxy.DUT_INCHES_TO_THE_SIXTH_POWER;
            Autodesk.Revit.DB.ForgeTypeId millimetersToTheSixthPower = Autodesk.Revit.DB.UnitTypeId.MillimetersToTheSixthPower;
            dictionary[millimetersToTheSixthPower] = ZALLATRA.Logic.Model.RevitProxy.DisplayUnitTypeProxy.DUT_MILLIMETERS_TO_THE_SIXTH_POWER;
            Autodesk.Revit.DB.ForgeTypeId centimetersToTheSixthPower = Autodesk.Revit.DB.UnitTypeId.CentimetersToTheSixthPower;
            dictionary[centimetersToTheSixthPower] = ZALLATRA.Logic.Model.RevitProxy.DisplayUnitTypeProxy.DUT_CENTIMETERS_TO_THE_SIXTH_POWER;
            Autodesk.Revit.DB.ForgeTypeId metersToTheSixthPower = Autodesk.Revit.DB.UnitTypeId.MetersToTheSixthPower;
            dictionary[metersToTheSixthPower] = ZALLATRA.Logic.Model.RevitProxy.DisplayUnitTypeProxy.DUT_METERS_TO_THE_SIXTH_POWER;
            Autodesk.Revit.DB.ForgeTypeId squareFeetPerFoot = Autodesk.Revit.DB.UnitTypeId.SquareFeetPerFoot;
            dictionary[squareFeetPerFoot] = ZALLATRA.Logic.Model.RevitProxy.DisplayUnitTypeProxy.DUT_SQUARE_FEET_PER_FOOT;
            Autodesk.Revit.DB.ForgeTypeId squareInchesPerFoot = Autodesk.Revit.DB.UnitTypeId.SquareInchesPerFoot;
            dictionary[squareInchesPerFoot] = ZALLATRA.Logic.Model.RevitProxy.DisplayUnitTypeProxy.DUT_SQUARE_INCHES_PER_FOOT;
            Autodesk.Revit.DB.ForgeTypeId squareMillimetersPerMeter = Autodesk.Revit.DB.UnitTypeId.SquareMillimetersPerMeter;
            dictionary[squareMillimetersPerMeter] = ZALLATRA.Logic.Model.RevitProxy.DisplayUnitTypeProxy.DUT_SQUARE_MILLIMETERS_PER_METER;
            Autodesk.Revit.DB.ForgeTypeId squareCentimetersPerMeter = Autodesk.Revit.DB.UnitTypeId.SquareCentimetersPerMeter;
            dictionary[squareCentimetersPerMeter] = ZALLATRA.Logic.Model.RevitProxy.DisplayUnitTypeProxy.DUT_SQUARE_CENTIMETERS_PER_METER;
            Autodesk.Revit.DB.ForgeTypeId squareMetersPerMeter = Autodesk.Revit.DB.UnitTypeId.SquareMetersPerMeter;
            dictionary[squareMetersPerMeter] = ZALLATRA.Logic.Model.RevitProxy.DisplayUnitTypeProxy.DUT_SQUARE_METERS_PER_METER;
            Autodesk.Revit.DB.ForgeTypeId kilogramsPerMeter = Autodesk.Revit.DB.UnitTypeId.KilogramsPerMeter;
            dictionary[kilogramsPerMeter] = ZALLATRA.Logic.Model.RevitProxy.DisplayUnitTypeProxy.DUT_KILOGRAMS_PER_METER;
            Autodesk.Revit.DB.ForgeTypeId poundsMassPerFoot = Autodesk.Revit.DB.UnitTypeId.PoundsMassPerFoot;
            dictionary[poundsMassPerFoot] = ZALLATRA.Logic.Model.RevitProxy.DisplayUnitTypeProxy.DUT_POUNDS_MASS_PER_FOOT;
            // Radians and gradians are further angle ids with their own proxies. A full turn is 2π
            // radians, 400 gradians or 360 degrees, so a right angle is about 1.571 rad or 100
            // grad.
            Autodesk.Revit.DB.ForgeTypeId radians = Autodesk.Revit.DB.UnitTypeId.Radians;
            dictionary[radians] = ZALLATRA.Logic.Model.RevitProxy.DisplayUnitTypeProxy.DUT_RADIANS;
            Autodesk.Revit.DB.ForgeTypeId gradians = Autodesk.Revit.DB.UnitTypeId.Gradians;
            dictionary[gradians] = ZALLATRA.Logic.Model.RevitProxy.DisplayUnitTypeProxy.DUT_GRADS;
            Autodesk.Revit.DB.ForgeTypeId radiansPerSecond = Autodesk.Revit.DB.UnitTypeId.RadiansPerSecond;
            dictionary[radiansPerSecond] = ZALLATRA.Logic.Model.RevitProxy.DisplayUnitTypeProxy.DUT_RADIANS_PER_SECOND;
            Autodesk.Revit.DB.ForgeTypeId milliseconds = Autodesk.Revit.DB.UnitTypeId.Milliseconds;
            dictionary[milliseconds] = ZALLATRA.Logic.Model.RevitProxy.DisplayUnitTypeProxy.DUT_MILLISECONDS;
            Autodesk.Revit.DB.ForgeTypeId seconds = Autodesk.Revit.DB.UnitTypeId.Seconds;
            dictionary[seconds] = ZALLATRA.Logic.Model.RevitProxy.DisplayUnitTypeProxy.DUT_SECONDS;
            Autodesk.Revit.DB.ForgeTypeId minutes = Autodesk.Revit.DB.UnitTypeId.Minutes;
            dictionary[minutes] = ZALLATRA.Logic.Model.RevitProxy.DisplayUnitTypeProxy.DUT_MINUTES;
            Autodesk.Revit.DB.ForgeTypeId hours = Autodesk.Revit.DB.UnitTypeId.Hours;
            dictionary[hours] = ZALLATRA.Logic.Model.RevitProxy.DisplayUnitTypeProxy.DUT_HOURS;
            Autodesk.Revit.DB.ForgeTypeId kilometersPerHour = Autodesk.Revit.DB.UnitTypeId.KilometersPerHour;
            dictionary[kilometersPerHour] = ZALLATRA.Logic.Model.RevitProxy.DisplayUnitTypeProxy.DUT_KILOMETERS_PER_HOUR;
            Autodesk.Revit.DB.ForgeTypeId milesPerHour = Autodesk.Revit.DB.UnitTypeId.MilesPerHour;
            dictionary[milesPerHour] = ZALLATRA.Logic.Model.RevitProxy.DisplayUnitTypeProxy.DUT_MILES_PER_HOUR;
            Autodesk.Revit.DB.ForgeTypeId kilojoules = Autodesk.Revit.DB.UnitTypeId.Kilojoules;
            dictionary[kilojoules] = ZALLATRA.Logic.Model.RevitProxy.DisplayUnitTypeProxy.DUT_KILOJOULES;
            Autodesk.Revit.DB.ForgeTypeId kilogramsPerSquareMeter = Autodesk.Revit.DB.UnitTypeId.KilogramsPerSquareMeter;
            dictionary[kilogramsPerSquareMeter] = ZALLATRA.Logic.Model.RevitProxy.DisplayUnitTypeProxy.DUT_KILOGRAMS_PER_SQUARE_METER;
            Autodesk.Revit.DB.ForgeTypeId poundsMassPerSquareFoot = Autodesk.Revit.DB.UnitTypeId.PoundsMassPerSquareFoot;
            dictionary[poundsMassPerSquareFoot] = ZALLATRA.Logic.Model.RevitProxy.DisplayUnitTypeProxy.DUT_POUNDS_MASS_PER_SQUARE_FOOT;
            Autodesk.Revit.DB.ForgeTypeId wattsPerMeterKelvin = Autodesk.Revit.DB.UnitTypeId.WattsPerMeterKelvin;
            dictionary[wattsPerMeterKelvin] = ZALLATRA.Logic.Model.RevitProxy.DisplayUnitTypeProxy.DUT_WATTS_PER_METER_KELVIN;
            Autodesk.Revit.DB.ForgeTypeId joulesPerGramDegreeCelsius = Autodesk.Revit.DB.UnitTypeId.JoulesPerGramDegreeCelsius;
            dictionary[joulesPerGramDegreeCelsius] = ZALLATRA.Logic.Model.RevitProxy.DisplayUnitTypeProxy.DUT_JOULES_PER_GRAM_CELSIUS;
            Autodesk.Revit.DB.ForgeTypeId joulesPerGram = Autodesk.Revit.DB.UnitTypeId.JoulesPerGram;
            dictionary[joulesPerGram] = ZALLATRA.Logic.Model.RevitProxy.DisplayUnitTypeProxy.DUT_JOULES_PER_GRAM;
            Autodesk.Revit.DB.ForgeTypeId nanogramsPerPascalSecondSquareMeter = Autodesk.Revit.DB.UnitTypeId.NanogramsPerPascalSecondSquareMeter;
            dictionary[nanogramsPerPascalSecondSquareMeter] = ZALLATRA.Logic.Model.RevitProxy.DisplayUnitTypeProxy.DUT_NANOGRAMS_PER_PASCAL_SECOND_SQUARED_METER;
            Autodesk.Revit.DB.ForgeTypeId ohmMeters = Autodesk.Revit.DB.UnitTypeId.OhmMeters;
            dictionary[ohmMeters] = ZALLATRA.Logic.Model.RevitProxy.DisplayUnitTypeProxy.DUT_OHM_METERS;
            Autodesk.Revit.DB.ForgeTypeId britishThermalUnitsPerHourFootDegreeFahrenheit = Autodesk.Revit.DB.UnitTypeId.BritishThermalUnitsPerHourFootDegreeFahrenheit;
            dictionary[britishThermalUnitsPerHourFootDegreeFahrenheit] = ZALLATRA.Logic.Model.RevitProxy.DisplayUnitTypeProxy.DUT_BTUS_PER_HOUR_FOOT_FAHRENHEIT;
            Autodesk.Revit.DB.ForgeTypeId britishThermalUnitsPerPoundDegreeFahrenheit = Autodesk.Revit.DB.UnitTypeId.BritishThermalUnitsPerPoundDegreeFahrenheit;
            dictionary[britishThermalUnitsPerPoundDegreeFahrenheit] = ZALLATRA.Logic.Model.RevitProxy.DisplayUnitTypeProxy.DUT_BTUS_PER_POUND_FAHRENHEIT;
            Autodesk.Revit.DB.ForgeTypeId britishThermalUnitsPerPound = Autodesk.Revit.DB.UnitTypeId.BritishThermalUnitsPerPound;
            dictionary[britishThermalUnitsPerPound] = ZALLATRA.Logic.Model.RevitProxy.DisplayUnitTypeProxy.DUT_BTUS_PER_POUND;
            Autodesk.Revit.DB.ForgeTypeId grainsPerHourSquareFootInchMercury = Autodesk.Revit.DB.UnitTypeId.GrainsPerHourSquareFootInchMercury;
            dictionary[grainsPerHourSquareFootInchMercury] = ZALLATRA.Logic.Model.RevitProxy.DisplayUnitTypeProxy.DUT_GRAINS_PER_HOUR_SQUARE_FOOT_INCH_OF_MERCURY;
            Autodesk.Revit.DB.ForgeTypeId perMille = Autodesk.Revit.DB.UnitTypeId.PerMille;
            dictionary[perMille] = ZALLATRA.Logic.Model.RevitProxy.DisplayUnitTypeProxy.DUT_PER_MILLE;
            // Decimeters sit apart from the other lengths. Position in this list carries no
            // meaning, and only the key decides the lookup.
            Autodesk.Revit.DB.ForgeTypeId decimeters = Autodesk.Revit.DB.UnitTypeId.Decimeters;
            dictionary[decimeters] = ZALLATRA.Logic.Model.RevitProxy.DisplayUnitTypeProxy.DUT_DECIMETERS;
            Autodesk.Revit.DB.ForgeTypeId jouelsPerKilogramDegreeCelsius = Autodesk.Revit.DB.UnitTypeId.JoulesPerKilogramDegreeCelsius;
            dictionary[jouelsPerKilogramDegreeCelsius] = ZALLATRA.Logic.Model.RevitProxy.DisplayUnitTypeProxy.DUT_JOULES_PER_KILOGRAM_CELSIUS;
            Autodesk.Revit.DB.ForgeTypeId micrometersPerMeterDegreeCelsius = Autodesk.Revit.DB.UnitTypeId.MicrometersPerMeterDegreeCelsius;
            dictionary[micrometersPerMeterDegreeCelsius] = ZALLATRA.Logic.Model.RevitProxy.DisplayUnitTypeProxy.DUT_MICROMETERS_PER_METER_CELSIUS;
            Autodesk.Revit.DB.ForgeTypeId microinchesPerInchDegreeFahrenheit = Autodesk.Revit.DB.UnitTypeId.MicroinchesPerInchDegreeFahrenheit;
            dictionary[microinchesPerInchDegreeFahrenheit] = ZALLATRA.Logic.Model.RevitProxy.DisplayUnitTypeProxy.DUT_MICROINCHES_PER_INCH_FAHRENHEIT;
            // Despite "Tonnes" in the API name, this id is paired with the TON_MASS proxy, not
            // with DUT_TONNES above. The force line that follows is paired the same way with
            // TON_FORCE rather than with TonnesForce.
            Autodesk.Revit.DB.ForgeTypeId usTonnesMass = Autodesk.Revit.DB.UnitTypeId.UsTonnesMass;
            dictionary[usTonnesMass] = ZALLATRA.Logic.Model.RevitProxy.DisplayUnitTypeProxy.DUT_TON_MASS;
            Autodesk.Revit.DB.ForgeTypeId usTonnesForce = Autodesk.Revit.DB.UnitTypeId.UsTonnesForce;
            dictionary[usTonnesForce] = ZALLATRA.Logic.Model.RevitProxy.DisplayUnitTypeProxy.DUT_TON_FORCE;
            Autodesk.Revit.DB.ForgeTypeId litersPerMinute = Autodesk.Revit.DB.UnitTypeId.LitersPerMinute;
            dictionary[litersPerMinute] = ZALLATRA.Logic.Model.RevitProxy.DisplayUnitTypeProxy.DUT_LITERS_PER_MINUTE;
          }
          // The field is assigned only after the last pair is stored, so on this thread a later
          // read never finds a partly filled table. If this assignment moved above the fill, a
          // reader could get an empty or incomplete table and report known units as missing.
          _forgeDisplayUnits = dictionary;
        }
        // This returns the local rather than rereading the field. The call therefore hands back
        // the table it checked or built, whatever another thread stored in the field meanwhile.
        return dictionary;
      }
    }
  }
}
