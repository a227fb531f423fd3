/*
 * Holds two lazily built static lookup tables for the partial ForgeConverter class. One maps Revit
 * spec identifiers (ForgeTypeId values taken from SpecTypeId) to the add-in's ParameterTypeProxy
 * codes, and the other maps spec identifiers to UnitTypeProxy codes. Each property checks its
 * static backing field, builds the dictionary on the first read and returns the cached instance
 * afterwards, so callers need no setup call and no particular order. The tables are independent of
 * each other: a spec can resolve to a type code and have no unit code, which holds for every spec
 * here except Length.
 */
using System;
using System.Collections.Generic;

using Autodesk.Revit.DB;

using ZALLATRA.Logic.Model;
using ZALLATRA.Logic.Model.RevitProxy;

namespace ZALLATRA.Revit.Logic.Parameters
{
  public partial class ForgeConverter
  {
    /// <summary>
    /// Maps each spec identifier to the add-in's parameter-type code. The table is built on the
    /// first read and the same instance is returned on every later read. Keys are matched through
    /// ForgeTypeId's own equality, so a lookup needs an equal identifier, not the same instance.
    /// </summary>
    private static Dictionary<ForgeTypeId, ParameterTypeProxy> ForgeTypes
    {
      // Reading the property takes three steps: the null test, the initializer with its Add calls,
      // then the LinearForce overwrite. After these, the cached dictionary is returned. Lookups
      // then behave as ordinary dictionary reads. For example, ForgeTypes[SpecTypeId.Length]
      // yields LENGTH and ForgeTypes[SpecTypeId.LinearForce] yields FORCEPERLENGTH. A spec with no
      // line in the list below makes the indexer throw KeyNotFoundException, while TryGetValue
      // returns false for it. The call a caller picks therefore decides how unknown specs are
      // handled.
      get
      {
        // The field is assigned only after the whole initializer has run. If building the table
        // throws, the field stays null and the next read tries again.
        if (_forgeTypes == null)
        {
          // Every key in this list must be distinct, or the first read throws. The
          // default-constructed identifier maps to ParameterTypeProxy.Invalid, so such an
          // identifier resolves to a code instead of being absent.
          _forgeTypes = new Dictionary<ForgeTypeId, ParameterTypeProxy>()
          {
            { new ForgeTypeId(), ParameterTypeProxy.Invalid},
            { SpecTypeId.String.Text, ParameterTypeProxy.TEXT},
            { SpecTypeId.Int.Integer, ParameterTypeProxy.INTEGER},
            { SpecTypeId.Number, ParameterTypeProxy.NUMBER},
            { SpecTypeId.Length, ParameterTypeProxy.LENGTH},
            { SpecTypeId.Area, ParameterTypeProxy.AREA},
            { SpecTypeId.Volume, ParameterTypeProxy.VOLUME},
            { SpecTypeId.Angle, ParameterTypeProxy.ANGLE},
            { SpecTypeId.String.Url, ParameterTypeProxy.URL},
            { SpecTypeId.Reference.Material, ParameterTypeProxy.MATERIAL},
            { SpecTypeId.Boolean.YesNo, ParameterTypeProxy.YESNO},
            { SpecTypeId.Force, ParameterTypeProxy.FORCE},
            { SpecTypeId.LinearForce, ParameterTypeProxy.LINEARFORCE},
            { SpecTypeId.AreaForce, ParameterTypeProxy.AREAFORCE},
            { SpecTypeId.Moment, ParameterTypeProxy.MOMENT},
            { SpecTypeId.Int.NumberOfPoles, ParameterTypeProxy.NUMBEROFPOLES},
            { SpecTypeId.Reference.LoadClassification, ParameterTypeProxy.LOADCLASSIFICATION},
            { SpecTypeId.Reference.Image, ParameterTypeProxy.IMAGE},
            { SpecTypeId.String.MultilineText, ParameterTypeProxy.MLTEXT},
            { SpecTypeId.HvacDensity, ParameterTypeProxy.HVACDENSITY},
            { SpecTypeId.HvacEnergy, ParameterTypeProxy.HVACENERGY},
            { SpecTypeId.HvacFriction, ParameterTypeProxy.HVACFRICTION},
            { SpecTypeId.HvacPower, ParameterTypeProxy.HVACPOWER},
            { SpecTypeId.HvacPowerDensity, ParameterTypeProxy.HVACPOWERDENSITY},
            { SpecTypeId.HvacPressure, ParameterTypeProxy.HVACPRESSURE},
            { SpecTypeId.HvacTemperature, ParameterTypeProxy.HVACTEMPERATURE},
            { SpecTypeId.HvacVelocity, ParameterTypeProxy.HVACVELOCITY},
            { SpecTypeId.AirFlow, ParameterTypeProxy.AIRFLOW},
            { SpecTypeId.DuctSize, ParameterTypeProxy.DUCTSIZE},
            { SpecTypeId.CrossSection, ParameterTypeProxy.CROSSSECTION},
            { SpecTypeId.HeatGain, ParameterTypeProxy.HEATGAIN},
            { SpecTypeId.Current, ParameterTypeProxy.ELECTRICAL_CURRENT},
            { SpecTypeId.ElectricalPotential, ParameterTypeProxy.ELECTRICAL_POTENTIAL},
            { SpecTypeId.ElectricalFrequency, ParameterTypeProxy.ELECTRICAL_FREQUENCY},
            { SpecTypeId.Illuminance, ParameterTypeProxy.ILLUMINANCE},
            { SpecTypeId.LuminousFlux, ParameterTypeProxy.LUMINOUSFLUX},
            { SpecTypeId.ElectricalPower, ParameterTypeProxy.ELECTRICALPOWER},
            { SpecTypeId.HvacRoughness, ParameterTypeProxy.HVACROUGHNESS},
            { SpecTypeId.ApparentPower, ParameterTypeProxy.APPARENTPOWER},
            { SpecTypeId.ElectricalPowerDensity, ParameterTypeProxy.ELECTRICALPOWERDENSITY},
            { SpecTypeId.PipingDensity, ParameterTypeProxy.PIPINGDENSITY},
            { SpecTypeId.Flow, ParameterTypeProxy.FLOW},
            { SpecTypeId.PipingFriction, ParameterTypeProxy.PIPINGFRICTION},
            { SpecTypeId.PipingPressure, ParameterTypeProxy.PIPINGPRESSURE},
            { SpecTypeId.PipingTemperature, ParameterTypeProxy.PIPINGTEMPERATURE},
            { SpecTypeId.PipingVelocity, ParameterTypeProxy.PIPINGVELOCITY},
            { SpecTypeId.PipingViscosity, ParameterTypeProxy.PIPINGVISCOSITY},
            { SpecTypeId.PipeSize, ParameterTypeProxy.PIPESIZE},
            { SpecTypeId.PipingRoughness, ParameterTypeProxy.PIPINGROUGHNESS},
            { SpecTypeId.Stress, ParameterTypeProxy.STRESS},
            { SpecTypeId.UnitWeight, ParameterTypeProxy.UNITWEIGHT},
            { SpecTypeId.ThermalExpansionCoefficient, ParameterTypeProxy.THERMALEXPANSIONCOEFFICIENT},
            { SpecTypeId.LinearMoment, ParameterTypeProxy.LINEARMOMENT},
            { SpecTypeId.LinearForceScale, ParameterTypeProxy.LINEARFORCESCALE},
            { SpecTypeId.AreaForceScale, ParameterTypeProxy.AREAFORCESCALE},
            { SpecTypeId.PipingVolume, ParameterTypeProxy.PIPINGVOLUME},
            { SpecTypeId.HvacViscosity, ParameterTypeProxy.HVACVISCOSITY},
            { SpecTypeId.HeatTransferCoefficient, ParameterTypeProxy.HEATTRANSFERCOEFFICIENT},
            { SpecTypeId.AirFlowDensity, ParameterTypeProxy.AIRFLOWDENSITY},
            { SpecTypeId.Slope, ParameterTypeProxy.SLOPE},
            { SpecTypeId.CoolingLoad, ParameterTypeProxy.COOLINGLOAD},
            { SpecTypeId.CoolingLoadDividedByArea, ParameterTypeProxy.COOLINGLOADBYAREA},
            { SpecTypeId.CoolingLoadDividedByVolume, ParameterTypeProxy.COOLINGLOADBYVOLUME},
            { SpecTypeId.HeatingLoad, ParameterTypeProxy.HEATINGLOAD},
            { SpecTypeId.HeatingLoadDividedByArea, ParameterTypeProxy.HEATINGLOADBYAREA},
            { SpecTypeId.HeatingLoadDividedByVolume, ParameterTypeProxy.HEATINGLOADBYVOLUME},
            { SpecTypeId.AirFlowDividedByVolume, ParameterTypeProxy.AIRFLOWBYVOLUME},
            { SpecTypeId.AirFlowDividedByCoolingLoad, ParameterTypeProxy.AIRFLOWBYCOOLINGLOAD},
            { SpecTypeId.AreaDividedByCoolingLoad, ParameterTypeProxy.AREABYCOOLINGLOAD},
            { SpecTypeId.WireDiameter, ParameterTypeProxy.WIREDIAMETER},
            { SpecTypeId.HvacSlope, ParameterTypeProxy.HVACSLOPE},
            { SpecTypeId.PipingSlope, ParameterTypeProxy.PIPINGSLOPE},
            { SpecTypeId.Currency, ParameterTypeProxy.CURRENCY},
            { SpecTypeId.Efficacy, ParameterTypeProxy.EFFICACY},
            { SpecTypeId.Wattage, ParameterTypeProxy.WATTAGE},
            { SpecTypeId.ColorTemperature, ParameterTypeProxy.COLORTEMPERATURE},
            { SpecTypeId.LuminousIntensity, ParameterTypeProxy.LUMINOUSINTENSITY},
            { SpecTypeId.Luminance, ParameterTypeProxy.LUMINANCE},
            { SpecTypeId.AreaDividedByHeatingLoad, ParameterTypeProxy.AREABYHEATINGLOAD},
            { SpecTypeId.Factor, ParameterTypeProxy.FACTOR},
            { SpecTypeId.ElectricalTemperature, ParameterTypeProxy.ELECTRICALTEMPERATURE},
            { SpecTypeId.CableTraySize, ParameterTypeProxy.CABLETRAYSIZE},
            { SpecTypeId.ConduitSize, ParameterTypeProxy.CONDUITSIZE},
            { SpecTypeId.ReinforcementVolume, ParameterTypeProxy.REINFORCEMENTVOLUME},
            { SpecTypeId.ReinforcementLength, ParameterTypeProxy.REINFORCEMENTLENGTH},
            { SpecTypeId.DemandFactor, ParameterTypeProxy.DEMANDFACTOR},
            { SpecTypeId.DuctInsulationThickness, ParameterTypeProxy.DUCTINSULATIONTHICKNESS},
            { SpecTypeId.DuctLiningThickness, ParameterTypeProxy.DUCTLININGTHICKNESS},
            { SpecTypeId.PipeInsulationThickness, ParameterTypeProxy.PIPEINSULATIONTHICKNESS},
            { SpecTypeId.ThermalResistance, ParameterTypeProxy.THERMALRESISTANCE},
            { SpecTypeId.ThermalMass, ParameterTypeProxy.THERMALMASS},
            { SpecTypeId.Acceleration, ParameterTypeProxy.ACCELERATION},
            { SpecTypeId.BarDiameter, ParameterTypeProxy.BARDIAMETER},
            { SpecTypeId.CrackWidth, ParameterTypeProxy.CRACKWIDTH},
            { SpecTypeId.Displacement, ParameterTypeProxy.DISPLACEMENT},
            { SpecTypeId.Energy, ParameterTypeProxy.ENERGY},
            { SpecTypeId.StructuralFrequency, ParameterTypeProxy.STRUCTURALFREQUENCY},
            { SpecTypeId.Mass, ParameterTypeProxy.MASS},
            { SpecTypeId.MassPerUnitLength, ParameterTypeProxy.MASSPERUNITLENGTH},
            { SpecTypeId.MomentOfInertia, ParameterTypeProxy.MOMENTOFINERTIA},
            { SpecTypeId.SurfaceAreaPerUnitLength, ParameterTypeProxy.SURFACEAREAPERUNITLENGTH},
            { SpecTypeId.Period, ParameterTypeProxy.PERIOD},
            { SpecTypeId.Pulsation, ParameterTypeProxy.PULSATION},
            { SpecTypeId.ReinforcementArea, ParameterTypeProxy.REINFORCEMENTAREA},
            { SpecTypeId.ReinforcementAreaPerUnitLength, ParameterTypeProxy.REINFORCEMENTAREAPERUNITLENGTH},
            { SpecTypeId.ReinforcementCover, ParameterTypeProxy.REINFORCEMENTCOVER},
            { SpecTypeId.ReinforcementSpacing, ParameterTypeProxy.REINFORCEMENTSPACING},
            { SpecTypeId.Rotation, ParameterTypeProxy.ROTATION},
            { SpecTypeId.SectionArea, ParameterTypeProxy.SECTIONAREA},
            { SpecTypeId.SectionDimension, ParameterTypeProxy.SECTIONDIMENSION},
            { SpecTypeId.SectionModulus, ParameterTypeProxy.SECTIONMODULUS},
            { SpecTypeId.SectionProperty, ParameterTypeProxy.SECTIONPROPERTY},
            { SpecTypeId.StructuralVelocity, ParameterTypeProxy.STRUCTURALVELOCITY},
            { SpecTypeId.WarpingConstant, ParameterTypeProxy.WARPINGCONSTANT},
            { SpecTypeId.Weight, ParameterTypeProxy.WEIGHT},
            { SpecTypeId.WeightPerUnitLength, ParameterTypeProxy.WEIGHTPERUNITLENGTH},
            { SpecTypeId.ThermalConductivity, ParameterTypeProxy.THERMALCONDUCTIVITY},
            { SpecTypeId.SpecificHeat, ParameterTypeProxy.SPECIFICHEAT},
            { SpecTypeId.SpecificHeatOfVaporization, ParameterTypeProxy.SPECIFICHEATOFVAPORIZATION},
            { SpecTypeId.Permeability, ParameterTypeProxy.PERMEABILITY},
            { SpecTypeId.ElectricalResistivity, ParameterTypeProxy.ELECTRICALRESISTIVITY},
            { SpecTypeId.MassDensity, ParameterTypeProxy.MASSDENSITY},
            { SpecTypeId.MassPerUnitArea, ParameterTypeProxy.MASSPERUNITAREA},
            { SpecTypeId.PipeDimension, ParameterTypeProxy.PIPEDIMENSION},
            { SpecTypeId.PipingMass, ParameterTypeProxy.PIPINGMASS},
            { SpecTypeId.PipeMassPerUnitLength, ParameterTypeProxy.PIPEMASSPERUNITLENGTH},

          };
          // The initializer adds each pair through Add, so listing LinearForce a second time there
          // would throw ArgumentException on first access. The indexer replaces the value instead.
          // After this line LinearForce reads back as FORCEPERLENGTH, so the LINEARFORCE code is
          // never returned from this table.
          _forgeTypes[SpecTypeId.LinearForce] = ParameterTypeProxy.FORCEPERLENGTH;
        }
        // Every read returns this one dictionary. Because the field is static and nothing here
        // resets it, an entry a caller adds, removes or overwrites stays in place for all later
        // conversions. The LinearForce overwrite is part of the cached table itself, so it is
        // already in effect every time this line runs.
        return _forgeTypes;
      }
    }


    /// <summary>
    /// Maps a spec identifier to the add-in's unit-type code. Only Length has an entry, as
    /// INTERNALLENGTH. Every other spec, including all the others listed in ForgeTypes, is absent
    /// here, so callers must handle a missing key.
    /// </summary>
    private static Dictionary<ForgeTypeId, UnitTypeProxy> ForgeUnits
    {
      // Works the same way as ForgeTypes: a null test on the static field, a build on the first
      // read, then the cached instance is returned. A lookup for SpecTypeId.Length gives
      // INTERNALLENGTH. A lookup for SpecTypeId.Area, which ForgeTypes maps to AREA, finds nothing
      // here, so the indexer throws KeyNotFoundException and TryGetValue returns false. Code that
      // reads both tables for one spec will therefore often get a type code with no unit code.
      get
      {
        // As with ForgeTypes, the table is built on the first read and then reused. The field is
        // set only once the initializer completes.
        if (_forgeUnits == null)
        {
          // A new unit mapping has to go into this initializer, because the block runs only while
          // the field is null and never again after that. Keys here use the same SpecTypeId values
          // as ForgeTypes, but nothing ties the two tables together. A key added here needs no
          // matching line there, and the reverse also holds. Listing a spec twice in this
          // initializer would make the first read throw ArgumentException.
          _forgeUnits = new Dictionary<ForgeTypeId, UnitTypeProxy>()
          {
            { SpecTypeId.Length, UnitTypeProxy.INTERNALLENGTH }
          };
        }

        // The same instance comes back on every read. Being static, it is shared by every
        // ForgeConverter instance, so any change a caller makes to it, such as adding a unit for
        // Area, is seen by all later lookups for as long as the static field lives.
        return _forgeUnits;
      }
    }
  }
}
