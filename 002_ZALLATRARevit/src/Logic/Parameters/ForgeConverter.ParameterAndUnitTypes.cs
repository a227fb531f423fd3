/*
 * Translates the add-in's own enum values for parameter kinds and unit kinds into Revit
 * ForgeTypeId spec identifiers, using two private static lookup tables on ForgeConverter. Each
 * table is a property whose getter fills a static backing field on its first read and then returns
 * that same dictionary, so the entries are built once and shared by all later reads. Both
 * properties are private, so only ForgeConverter's own members reach them. A proxy value without
 * an entry has to be handled by the caller, because a plain indexer lookup on a Dictionary throws
 * KeyNotFoundException for an absent key.
 */
using Autodesk.Revit.DB;
using ZALLATRA.Logic.Model.RevitProxy;
using System.Collections.Generic;

namespace ZALLATRA.Revit.Logic.Parameters
{
    public partial class ForgeConverter
    {
        /// <summary>
        /// Maps each ParameterTypeProxy to the spec identifier used when a parameter is created or
        /// read. A proxy value not listed below has no entry, so this table alone decides which
        /// kinds are supported.
        /// </summary>
        private static Dictionary<ParameterTypeProxy, ForgeTypeId> ParameterTypes
        {
            // The getter never returns null: when the backing field is null it is filled
            // completely before the return, so a caller can index or enumerate the result
            // directly.
            get
            {
                // The table is built only on the first read and kept in the static backing field,
                // so later reads skip this block entirely.
                if (_parameterTypes is null)
                {
                    // Entries are set through the indexer rather than Add. A proxy listed twice
                    // therefore does not throw; the later line silently replaces the earlier one.
                    _parameterTypes = new Dictionary<ParameterTypeProxy, ForgeTypeId>();
                    // None gets an empty identifier rather than being left out, so a lookup of
                    // None finds an entry instead of failing. The result names no spec.
                    _parameterTypes[ParameterTypeProxy.None] = new ForgeTypeId();
                    // Text, URL and MultilineText all map under SpecTypeId.String, so parameters
                    // of these three kinds hold string values rather than numbers with units.
                    _parameterTypes[ParameterTypeProxy.Text] = SpecTypeId.String.Text;
                    // Integer and NumberOfPoles map under SpecTypeId.Int and hold whole numbers,
                    // while Number maps to the unitless SpecTypeId.Number and holds a double, so
                    // the two are not interchangeable when a value is written.
                    _parameterTypes[ParameterTypeProxy.Integer] = SpecTypeId.Int.Integer;
                    _parameterTypes[ParameterTypeProxy.Number] = SpecTypeId.Number;
                    // Length, Area, Volume and Angle are measured specs, so Revit stores their
                    // values in its internal units, not in the units shown to the user.
                    _parameterTypes[ParameterTypeProxy.Length] = SpecTypeId.Length;
                    _parameterTypes[ParameterTypeProxy.Area] = SpecTypeId.Area;
                    _parameterTypes[ParameterTypeProxy.Volume] = SpecTypeId.Volume;
                    _parameterTypes[ParameterTypeProxy.Angle] = SpecTypeId.Angle;
                    _parameterTypes[ParameterTypeProxy.URL] = SpecTypeId.String.Url;
                    _parameterTypes[ParameterTypeProxy.Material] = SpecTypeId.Reference.Material;
                    // YesNo maps under SpecTypeId.Boolean, and Revit stores such a parameter as an
                    // integer flag rather than as a bool.
                    _parameterTypes[ParameterTypeProxy.YesNo] = SpecTypeId.Boolean.YesNo;
                    _parameterTypes[ParameterTypeProxy.Force] = SpecTypeId.Force;
                    _parameterTypes[ParameterTypeProxy.LinearForce] = SpecTypeId.LinearForce;
                    _parameterTypes[ParameterTypeProxy.AreaForce] = SpecTypeId.AreaForce;
                    _parameterTypes[ParameterTypeProxy.Moment] = SpecTypeId.Moment;
                    _parameterTypes[ParameterTypeProxy.NumberOfPoles] = SpecTypeId.Int.NumberOfPoles;
                    // LoadClassification, like Material and Image, maps to a spec under
                    // SpecTypeId.Reference, not to a measured quantity.
                    _parameterTypes[ParameterTypeProxy.LoadClassification] = SpecTypeId.Reference.LoadClassification;
                    _parameterTypes[ParameterTypeProxy.Image] = SpecTypeId.Reference.Image;
                    _parameterTypes[ParameterTypeProxy.MultilineText] = SpecTypeId.String.MultilineText;
                    _parameterTypes[ParameterTypeProxy.HvacDensity] = SpecTypeId.HvacDensity;
                    _parameterTypes[ParameterTypeProxy.HvacEnergy] = SpecTypeId.HvacEnergy;
                    _parameterTypes[ParameterTypeProxy.HvacFriction] = SpecTypeId.HvacFriction;
                    _parameterTypes[ParameterTypeProxy.HvacPower] = SpecTypeId.HvacPower;
                    _parameterTypes[ParameterTypeProxy.HvacPowerDensity] = SpecTypeId.HvacPowerDensity;
                    _parameterTypes[ParameterTypeProxy.HvacPressure] = SpecTypeId.HvacPressure;
                    _parameterTypes[ParameterTypeProxy.HvacTemperature] = SpecTypeId.HvacTemperature;
                    _parameterTypes[ParameterTypeProxy.HvacVelocity] = SpecTypeId.HvacVelocity;
                    // HvacAirflow maps to SpecTypeId.AirFlow with the Hvac prefix dropped, and
                    // HvacCrossSection and HvacHeatGain two lines below do the same, so a spec
                    // cannot always be found from the proxy's name.
                    _parameterTypes[ParameterTypeProxy.HvacAirflow] = SpecTypeId.AirFlow;
                    _parameterTypes[ParameterTypeProxy.DuctSize] = SpecTypeId.DuctSize;
                    _parameterTypes[ParameterTypeProxy.HvacCrossSection] = SpecTypeId.CrossSection;
                    _parameterTypes[ParameterTypeProxy.HvacHeatGain] = SpecTypeId.HeatGain;
                    // Several electrical proxies also drop their prefix: ElectricalCurrent maps to
                    // SpecTypeId.Current and ElectricalIlluminance to Illuminance, while
                    // ElectricalPotential and ElectricalFrequency keep it.
                    _parameterTypes[ParameterTypeProxy.ElectricalCurrent] = SpecTypeId.Current;
                    _parameterTypes[ParameterTypeProxy.ElectricalPotential] = SpecTypeId.ElectricalPotential;
                    _parameterTypes[ParameterTypeProxy.ElectricalFrequency] = SpecTypeId.ElectricalFrequency;
                    _parameterTypes[ParameterTypeProxy.ElectricalIlluminance] = SpecTypeId.Illuminance;
                    _parameterTypes[ParameterTypeProxy.LuminousFlux] = SpecTypeId.LuminousFlux;
                    _parameterTypes[ParameterTypeProxy.ElectricalPower] = SpecTypeId.ElectricalPower;
                    _parameterTypes[ParameterTypeProxy.HvacRoughness] = SpecTypeId.HvacRoughness;
                    _parameterTypes[ParameterTypeProxy.ElectricalApparentPower] = SpecTypeId.ApparentPower;
                    _parameterTypes[ParameterTypeProxy.ElectricalPowerDensity] = SpecTypeId.ElectricalPowerDensity;
                    // The piping entries have specs of their own, separate from the Hvac ones, so
                    // a piping density or pressure uses a different spec from the Hvac one for the
                    // same quantity; PipingFlow maps to SpecTypeId.Flow.
                    _parameterTypes[ParameterTypeProxy.PipingDensity] = SpecTypeId.PipingDensity;
                    _parameterTypes[ParameterTypeProxy.PipingFlow] = SpecTypeId.Flow;
                    _parameterTypes[ParameterTypeProxy.PipingFriction] = SpecTypeId.PipingFriction;
                    _parameterTypes[ParameterTypeProxy.PipingPressure] = SpecTypeId.PipingPressure;
                    _parameterTypes[ParameterTypeProxy.PipingTemperature] = SpecTypeId.PipingTemperature;
                    _parameterTypes[ParameterTypeProxy.PipingVelocity] = SpecTypeId.PipingVelocity;
                    _parameterTypes[ParameterTypeProxy.PipingViscosity] = SpecTypeId.PipingViscosity;
                    _parameterTypes[ParameterTypeProxy.PipeSize] = SpecTypeId.PipeSize;
                    _parameterTypes[ParameterTypeProxy.PipingRoughness] = SpecTypeId.PipingRoughness;
                    // UnitWeight and MassDensity, further down, are distinct specs, so choosing
                    // one proxy or the other gives parameters measured differently.
                    _parameterTypes[ParameterTypeProxy.Stress] = SpecTypeId.Stress;
                    _parameterTypes[ParameterTypeProxy.UnitWeight] = SpecTypeId.UnitWeight;
                    _parameterTypes[ParameterTypeProxy.ThermalExpansionCoefficient] = SpecTypeId.ThermalExpansionCoefficient;
                    // StructuralLinearMoment drops its prefix and maps to SpecTypeId.LinearMoment,
                    // which is a separate spec from the plain Moment above.
                    _parameterTypes[ParameterTypeProxy.StructuralLinearMoment] = SpecTypeId.LinearMoment;
                    // LineLoad uses the same SpecTypeId.LinearForce as LinearForce above, so this
                    // map is not one-to-one. A reverse lookup from spec to proxy cannot tell these
                    // two apart, and either proxy produces the same parameter type.
                    _parameterTypes[ParameterTypeProxy.LineLoad] = SpecTypeId.LinearForce;
                    // The two Scale specs pair with LinearForce and AreaForce:
                    // LinearForcePerUnitLength maps to LinearForceScale and AreaForcePerUnitArea
                    // to AreaForceScale.
                    _parameterTypes[ParameterTypeProxy.LinearForcePerUnitLength] = SpecTypeId.LinearForceScale;
                    _parameterTypes[ParameterTypeProxy.AreaForcePerUnitArea] = SpecTypeId.AreaForceScale;
                    _parameterTypes[ParameterTypeProxy.PipingVolume] = SpecTypeId.PipingVolume;
                    _parameterTypes[ParameterTypeProxy.HvacViscosity] = SpecTypeId.HvacViscosity;
                    _parameterTypes[ParameterTypeProxy.HeatTransferCoefficient] = SpecTypeId.HeatTransferCoefficient;
                    _parameterTypes[ParameterTypeProxy.HvacAirflowDensity] = SpecTypeId.AirFlowDensity;
                    // Slope, HvacSlope and PipingSlope each map to their own spec, so the spec of
                    // a slope parameter depends on which of the three proxies is chosen.
                    _parameterTypes[ParameterTypeProxy.Slope] = SpecTypeId.Slope;
                    _parameterTypes[ParameterTypeProxy.HvacCoolingLoad] = SpecTypeId.CoolingLoad;
                    _parameterTypes[ParameterTypeProxy.HvacCoolingLoadDividedByArea] = SpecTypeId.CoolingLoadDividedByArea;
                    _parameterTypes[ParameterTypeProxy.HvacCoolingLoadDividedByVolume] = SpecTypeId.CoolingLoadDividedByVolume;
                    _parameterTypes[ParameterTypeProxy.HvacHeatingLoad] = SpecTypeId.HeatingLoad;
                    _parameterTypes[ParameterTypeProxy.HvacHeatingLoadDividedByArea] = SpecTypeId.HeatingLoadDividedByArea;
                    _parameterTypes[ParameterTypeProxy.HvacHeatingLoadDividedByVolume] = SpecTypeId.HeatingLoadDividedByVolume;
                    _parameterTypes[ParameterTypeProxy.HvacAirflowDividedByVolume] = SpecTypeId.AirFlowDividedByVolume;
                    _parameterTypes[ParameterTypeProxy.HvacAirflowDividedByCoolingLoad] = SpecTypeId.AirFlowDividedByCoolingLoad;
                    _parameterTypes[ParameterTypeProxy.HvacAreaDividedByCoolingLoad] = SpecTypeId.AreaDividedByCoolingLoad;
                    // WireSize maps to SpecTypeId.WireDiameter, unlike DuctSize, PipeSize and the
                    // cable tray and conduit sizes below, which map to specs named for size.
                    _parameterTypes[ParameterTypeProxy.WireSize] = SpecTypeId.WireDiameter;
                    _parameterTypes[ParameterTypeProxy.HvacSlope] = SpecTypeId.HvacSlope;
                    _parameterTypes[ParameterTypeProxy.PipingSlope] = SpecTypeId.PipingSlope;
                    // Currency has a spec of its own rather than sharing the one used for Number.
                    _parameterTypes[ParameterTypeProxy.Currency] = SpecTypeId.Currency;
                    _parameterTypes[ParameterTypeProxy.Efficacy] = SpecTypeId.Efficacy;
                    _parameterTypes[ParameterTypeProxy.ElectricalWattage] = SpecTypeId.Wattage;
                    _parameterTypes[ParameterTypeProxy.ColorTemperature] = SpecTypeId.ColorTemperature;
                    _parameterTypes[ParameterTypeProxy.ElectricalLuminousIntensity] = SpecTypeId.LuminousIntensity;
                    _parameterTypes[ParameterTypeProxy.ElectricalLuminance] = SpecTypeId.Luminance;
                    _parameterTypes[ParameterTypeProxy.HvacAreaDividedByHeatingLoad] = SpecTypeId.AreaDividedByHeatingLoad;
                    // Factor and ElectricalDemandFactor, a few lines below, map to different
                    // specs: SpecTypeId.Factor and SpecTypeId.DemandFactor.
                    _parameterTypes[ParameterTypeProxy.Factor] = SpecTypeId.Factor;
                    _parameterTypes[ParameterTypeProxy.ElectricalTemperature] = SpecTypeId.ElectricalTemperature;
                    _parameterTypes[ParameterTypeProxy.ElectricalCableTraySize] = SpecTypeId.CableTraySize;
                    _parameterTypes[ParameterTypeProxy.ElectricalConduitSize] = SpecTypeId.ConduitSize;
                    // Reinforcement volume and length here, and reinforcement area, cover and
                    // spacing further down, each have their own spec, separate from the plain
                    // Volume and Length near the top of the table.
                    _parameterTypes[ParameterTypeProxy.ReinforcementVolume] = SpecTypeId.ReinforcementVolume;
                    _parameterTypes[ParameterTypeProxy.ReinforcementLength] = SpecTypeId.ReinforcementLength;
                    _parameterTypes[ParameterTypeProxy.ElectricalDemandFactor] = SpecTypeId.DemandFactor;
                    // HvacDuctInsulation and HvacDuctLining map to specs whose names add
                    // Thickness, while PipeInsulationThickness already carries the word in the
                    // proxy name.
                    _parameterTypes[ParameterTypeProxy.HvacDuctInsulation] = SpecTypeId.DuctInsulationThickness;
                    _parameterTypes[ParameterTypeProxy.HvacDuctLining] = SpecTypeId.DuctLiningThickness;
                    _parameterTypes[ParameterTypeProxy.PipeInsulationThickness] = SpecTypeId.PipeInsulationThickness;
                    _parameterTypes[ParameterTypeProxy.HvacThermalResistance] = SpecTypeId.ThermalResistance;
                    _parameterTypes[ParameterTypeProxy.HvacThermalMass] = SpecTypeId.ThermalMass;
                    _parameterTypes[ParameterTypeProxy.Acceleration] = SpecTypeId.Acceleration;
                    _parameterTypes[ParameterTypeProxy.BarDiameter] = SpecTypeId.BarDiameter;
                    _parameterTypes[ParameterTypeProxy.CrackWidth] = SpecTypeId.CrackWidth;
                    _parameterTypes[ParameterTypeProxy.Displacement] = SpecTypeId.Displacement;
                    _parameterTypes[ParameterTypeProxy.Energy] = SpecTypeId.Energy;
                    // The unqualified Frequency proxy maps to SpecTypeId.StructuralFrequency; an
                    // electrical frequency needs ElectricalFrequency, which maps to a different
                    // spec.
                    _parameterTypes[ParameterTypeProxy.Frequency] = SpecTypeId.StructuralFrequency;
                    // The ADSK_Weight shared parameters that SharedParametersLogic creates also
                    // use SpecTypeId.Mass, not the Weight spec mapped further down.
                    _parameterTypes[ParameterTypeProxy.Mass] = SpecTypeId.Mass;
                    _parameterTypes[ParameterTypeProxy.MassPerUnitLength] = SpecTypeId.MassPerUnitLength;
                    _parameterTypes[ParameterTypeProxy.MomentOfInertia] = SpecTypeId.MomentOfInertia;
                    _parameterTypes[ParameterTypeProxy.SurfaceArea] = SpecTypeId.SurfaceAreaPerUnitLength;
                    _parameterTypes[ParameterTypeProxy.Period] = SpecTypeId.Period;
                    _parameterTypes[ParameterTypeProxy.Pulsation] = SpecTypeId.Pulsation;
                    _parameterTypes[ParameterTypeProxy.ReinforcementArea] = SpecTypeId.ReinforcementArea;
                    _parameterTypes[ParameterTypeProxy.ReinforcementAreaPerUnitLength] = SpecTypeId.ReinforcementAreaPerUnitLength;
                    _parameterTypes[ParameterTypeProxy.ReinforcementCover] = SpecTypeId.ReinforcementCover;
                    _parameterTypes[ParameterTypeProxy.ReinforcementSpacing] = SpecTypeId.ReinforcementSpacing;
                    _parameterTypes[ParameterTypeProxy.Rotation] = SpecTypeId.Rotation;
                    _parameterTypes[ParameterTypeProxy.SectionArea] = SpecTypeId.SectionArea;
                    _parameterTypes[ParameterTypeProxy.SectionDimension] = SpecTypeId.SectionDimension;
                    _parameterTypes[ParameterTypeProxy.SectionModulus] = SpecTypeId.SectionModulus;
                    _parameterTypes[ParameterTypeProxy.SectionProperty] = SpecTypeId.SectionProperty;
                    _parameterTypes[ParameterTypeProxy.StructuralVelocity] = SpecTypeId.StructuralVelocity;
                    _parameterTypes[ParameterTypeProxy.WarpingConstant] = SpecTypeId.WarpingConstant;
                    // Weight and WeightPerUnitLength are separate specs from Mass and
                    // MassPerUnitLength above, so a mass proxy and a weight proxy give different
                    // specs.
                    _parameterTypes[ParameterTypeProxy.Weight] = SpecTypeId.Weight;
                    _parameterTypes[ParameterTypeProxy.WeightPerUnitLength] = SpecTypeId.WeightPerUnitLength;
                    _parameterTypes[ParameterTypeProxy.ThermalConductivity] = SpecTypeId.ThermalConductivity;
                    _parameterTypes[ParameterTypeProxy.SpecificHeat] = SpecTypeId.SpecificHeat;
                    _parameterTypes[ParameterTypeProxy.SpecificHeatOfVaporization] = SpecTypeId.SpecificHeatOfVaporization;
                    // HvacPermeability drops its prefix and maps to SpecTypeId.Permeability.
                    _parameterTypes[ParameterTypeProxy.HvacPermeability] = SpecTypeId.Permeability;
                    _parameterTypes[ParameterTypeProxy.ElectricalResistivity] = SpecTypeId.ElectricalResistivity;
                    _parameterTypes[ParameterTypeProxy.MassDensity] = SpecTypeId.MassDensity;
                    _parameterTypes[ParameterTypeProxy.MassPerUnitArea] = SpecTypeId.MassPerUnitArea;
                    // The last three entries are piping specs, kept apart from the general Mass
                    // and MassPerUnitLength ones.
                    _parameterTypes[ParameterTypeProxy.PipeDimension] = SpecTypeId.PipeDimension;
                    _parameterTypes[ParameterTypeProxy.PipingMass] = SpecTypeId.PipingMass;
                    // A proxy value gets a spec only through a line in this block; there is no
                    // fallback entry for values left out.
                    _parameterTypes[ParameterTypeProxy.PipeMassPerUnitLength] = SpecTypeId.PipeMassPerUnitLength;
                }
                // Every read after the first returns this same instance, so a change made through
                // it is seen by all later callers.
                return _parameterTypes;
            }
        }
        /// <summary>
        /// Maps the add-in's unit kinds to spec identifiers, built lazily in the same way as
        /// ParameterTypes.
        /// </summary>
        private static Dictionary<UnitTypeProxy, ForgeTypeId> UnitTypes
        {
            // Like the parameter getter, this one never returns null and creates its dictionary
            // only while the backing field is null.
            get
            {
                // Built only on the first read and kept in the static backing field, like the
                // parameter table.
                if (_unitTypes is null)
                {
                    // The dictionary starts empty and is filled right after, so it holds only the
                    // entry added below.
                    _unitTypes = new Dictionary<UnitTypeProxy, ForgeTypeId>();
                    // Only Length has an entry, so any other UnitTypeProxy value has no spec here.
                    // It uses the same spec as ParameterTypeProxy.Length.
                    _unitTypes[UnitTypeProxy.Length] = SpecTypeId.Length;
                }
                // The spec stored for Length is the one SharedParametersLogic uses for its
                // ADSK_Size_Length and ADSK_Size_Offset parameters.
                return _unitTypes;
            }
        }

    }
}
