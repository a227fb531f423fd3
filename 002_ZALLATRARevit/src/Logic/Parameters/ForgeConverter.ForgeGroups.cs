/*
 * Translates Revit parameter group identifiers (`ForgeTypeId` values from `GroupTypeId`) into the
 * plugin's own `ParameterGroupProxy` codes through one lookup table that this class keeps. The
 * `ForgeGroups` getter builds the table the first time it is read and stores it in the
 * `_forgeGroups` field. That field belongs to the partial class, so later reads from this class's
 * other members reuse the same dictionary. Each listed group maps to the proxy member of the same
 * name. The empty identifier is the one exception: it maps to `Invalid`.
 */
using Autodesk.Revit.DB;
using ZALLATRA.Logic.Model.RevitProxy;
using System.Collections.Generic;

namespace ZALLATRA.Revit.Logic.Parameters
{
    public partial class ForgeConverter
    {
        /// <summary>
        /// This table maps the design tool's group identifiers to the plugin's group codes. It is
        /// static, so every ForgeConverter shares one table. It is private, so code in this class,
        /// across all its partial files, is the only code that reads it.
        /// </summary>
        private static Dictionary<ForgeTypeId, ParameterGroupProxy> ForgeGroups
        {
            // A lookup follows plain `Dictionary` rules, with keys matched by `ForgeTypeId`'s own
            // equality and hash code. For example, `ForgeGroups[GroupTypeId.Data]` gives
            // `ParameterGroupProxy.Data`, and `ForgeGroups[new ForgeTypeId()]` gives
            // `ParameterGroupProxy.Invalid`. For an identifier that is not listed, the indexer
            // throws `KeyNotFoundException`, while `TryGetValue` returns false and the default
            // proxy value. Building the table is a one-time cost on the first read, and every
            // later read only checks the field.
            get
            {
                // The table is built on the first read. After that, while the field stays
                // non-null, reads return the stored dictionary without rebuilding it. Nothing in
                // this file resets the field.
                if (_forgeGroups == null)
                {
                    // Entries are set through the indexer in the order written, so a key listed
                    // twice keeps its later value and no duplicate-key exception is thrown.
                    // The empty identifier is the unassigned ('Other') group and maps to Invalid.
                    _forgeGroups = new Dictionary<ForgeTypeId, ParameterGroupProxy>
                    {
                        [new ForgeTypeId()] = ParameterGroupProxy.Invalid,
                        [GroupTypeId.AdskModelProperties] = ParameterGroupProxy.AdskModelProperties,
                        [GroupTypeId.AlternateUnits] = ParameterGroupProxy.AlternateUnits,
                        [GroupTypeId.AnalysisResults] = ParameterGroupProxy.AnalysisResults,
                        [GroupTypeId.AnalyticalAlignment] = ParameterGroupProxy.AnalyticalAlignment,
                        [GroupTypeId.AnalyticalModel] = ParameterGroupProxy.AnalyticalModel,
                        [GroupTypeId.AnalyticalProperties] = ParameterGroupProxy.AnalyticalProperties,
                        [GroupTypeId.Area] = ParameterGroupProxy.Area,
                        [GroupTypeId.ConceptualEnergyData] = ParameterGroupProxy.ConceptualEnergyData,
                        [GroupTypeId.ConceptualEnergyDataBuildingServices] = ParameterGroupProxy.ConceptualEnergyDataBuildingServices,
                        [GroupTypeId.Constraints] = ParameterGroupProxy.Constraints,
                        [GroupTypeId.Construction] = ParameterGroupProxy.Construction,
                        [GroupTypeId.ContinuousrailBeginBottomExtension] = ParameterGroupProxy.ContinuousrailBeginBottomExtension,
                        [GroupTypeId.ContinuousrailEndTopExtension] = ParameterGroupProxy.ContinuousrailEndTopExtension,
                        [GroupTypeId.CouplerArray] = ParameterGroupProxy.CouplerArray,
                        [GroupTypeId.CurtainGrid] = ParameterGroupProxy.CurtainGrid,
                        [GroupTypeId.CurtainGridn1] = ParameterGroupProxy.CurtainGridn1,
                        [GroupTypeId.CurtainGridn2] = ParameterGroupProxy.CurtainGridn2,
                        [GroupTypeId.CurtainGridHoriz] = ParameterGroupProxy.CurtainGridHoriz,
                        [GroupTypeId.CurtainGridU] = ParameterGroupProxy.CurtainGridU,
                        [GroupTypeId.CurtainGridV] = ParameterGroupProxy.CurtainGridV,
                        [GroupTypeId.CurtainGridVert] = ParameterGroupProxy.CurtainGridVert,
                        [GroupTypeId.CurtainMullionn1] = ParameterGroupProxy.CurtainMullionn1,
                        [GroupTypeId.CurtainMullionn2] = ParameterGroupProxy.CurtainMullionn2,
                        [GroupTypeId.CurtainMullionHoriz] = ParameterGroupProxy.CurtainMullionHoriz,
                        [GroupTypeId.CurtainMullionVert] = ParameterGroupProxy.CurtainMullionVert,
                        [GroupTypeId.Data] = ParameterGroupProxy.Data,
                        [GroupTypeId.Display] = ParameterGroupProxy.Display,
                        [GroupTypeId.DivisionGeometry] = ParameterGroupProxy.DivisionGeometry,
                        [GroupTypeId.Electrical] = ParameterGroupProxy.Electrical,
                        [GroupTypeId.ElectricalAnalysis] = ParameterGroupProxy.ElectricalAnalysis,
                        [GroupTypeId.ElectricalCircuiting] = ParameterGroupProxy.ElectricalCircuiting,
                        [GroupTypeId.ElectricalEngineering] = ParameterGroupProxy.ElectricalEngineering,
                        [GroupTypeId.ElectricalLighting] = ParameterGroupProxy.ElectricalLighting,
                        [GroupTypeId.ElectricalLoads] = ParameterGroupProxy.ElectricalLoads,
                        [GroupTypeId.EnergyAnalysis] = ParameterGroupProxy.EnergyAnalysis,
                        [GroupTypeId.EnergyAnalysisAdvanced] = ParameterGroupProxy.EnergyAnalysisAdvanced,
                        [GroupTypeId.EnergyAnalysisBldgConsMtlThermalProps] = ParameterGroupProxy.EnergyAnalysisBldgConsMtlThermalProps,
                        [GroupTypeId.EnergyAnalysisBuildingData] = ParameterGroupProxy.EnergyAnalysisBuildingData,
                        [GroupTypeId.EnergyAnalysisConceptualModel] = ParameterGroupProxy.EnergyAnalysisConceptualModel,
                        [GroupTypeId.EnergyAnalysisDetailedAndConceptualModels] = ParameterGroupProxy.EnergyAnalysisDetailedAndConceptualModels,
                        [GroupTypeId.EnergyAnalysisDetailedModel] = ParameterGroupProxy.EnergyAnalysisDetailedModel,
                        [GroupTypeId.EnergyAnalysisRoomSpaceData] = ParameterGroupProxy.EnergyAnalysisRoomSpaceData,
                        [GroupTypeId.FabricationProductData] = ParameterGroupProxy.FabricationProductData,
                        [GroupTypeId.FireProtection] = ParameterGroupProxy.FireProtection,
                        [GroupTypeId.Fitting] = ParameterGroupProxy.Fitting,
                        [GroupTypeId.Flexible] = ParameterGroupProxy.Flexible,
                        [GroupTypeId.Forces] = ParameterGroupProxy.Forces,
                        [GroupTypeId.General] = ParameterGroupProxy.General,
                        [GroupTypeId.GeoLocation] = ParameterGroupProxy.GeoLocation,
                        [GroupTypeId.Geometry] = ParameterGroupProxy.Geometry,
                        [GroupTypeId.GeometryPositioning] = ParameterGroupProxy.GeometryPositioning,
                        [GroupTypeId.Graphics] = ParameterGroupProxy.Graphics,
                        [GroupTypeId.GreenBuilding] = ParameterGroupProxy.GreenBuilding,
                        [GroupTypeId.IdentityData] = ParameterGroupProxy.IdentityData,
                        [GroupTypeId.Ifc] = ParameterGroupProxy.Ifc,
                        [GroupTypeId.Insulation] = ParameterGroupProxy.Insulation,
                        [GroupTypeId.Length] = ParameterGroupProxy.Length,
                        [GroupTypeId.LightPhotometrics] = ParameterGroupProxy.LightPhotometrics,
                        [GroupTypeId.Lining] = ParameterGroupProxy.Lining,
                        [GroupTypeId.Materials] = ParameterGroupProxy.Materials,
                        [GroupTypeId.Mechanical] = ParameterGroupProxy.Mechanical,
                        [GroupTypeId.MechanicalAirflow] = ParameterGroupProxy.MechanicalAirflow,
                        [GroupTypeId.MechanicalLoads] = ParameterGroupProxy.MechanicalLoads,
                        [GroupTypeId.Moments] = ParameterGroupProxy.Moments,
                        [GroupTypeId.Nodes] = ParameterGroupProxy.Nodes,
                        [GroupTypeId.OverallLegend] = ParameterGroupProxy.OverallLegend,
                        [GroupTypeId.Pattern] = ParameterGroupProxy.Pattern,
                        [GroupTypeId.PatternApplication] = ParameterGroupProxy.PatternApplication,
                        [GroupTypeId.Phasing] = ParameterGroupProxy.Phasing,
                        [GroupTypeId.Plumbing] = ParameterGroupProxy.Plumbing,
                        [GroupTypeId.PrimaryEnd] = ParameterGroupProxy.PrimaryEnd,
                        [GroupTypeId.PrimaryUnits] = ParameterGroupProxy.PrimaryUnits,
                        [GroupTypeId.Profile] = ParameterGroupProxy.Profile,
                        [GroupTypeId.Profilen1] = ParameterGroupProxy.Profilen1,
                        [GroupTypeId.Profilen2] = ParameterGroupProxy.Profilen2,
                        [GroupTypeId.RailingSystemFamilyHandrails] = ParameterGroupProxy.RailingSystemFamilyHandrails,
                        [GroupTypeId.RailingSystemFamilySegmentPattern] = ParameterGroupProxy.RailingSystemFamilySegmentPattern,
                        [GroupTypeId.RailingSystemFamilyTopRail] = ParameterGroupProxy.RailingSystemFamilyTopRail,
                        [GroupTypeId.RailingSystemSecondaryFamilyHandrails] = ParameterGroupProxy.RailingSystemSecondaryFamilyHandrails,
                        [GroupTypeId.RailingSystemSegmentPatternRemainder] = ParameterGroupProxy.RailingSystemSegmentPatternRemainder,
                        [GroupTypeId.RailingSystemSegmentPatternRepeat] = ParameterGroupProxy.RailingSystemSegmentPatternRepeat,
                        [GroupTypeId.RailingSystemSegmentPosts] = ParameterGroupProxy.RailingSystemSegmentPosts,
                        [GroupTypeId.RailingSystemSegmentUGrid] = ParameterGroupProxy.RailingSystemSegmentUGrid,
                        [GroupTypeId.RailingSystemSegmentVGrid] = ParameterGroupProxy.RailingSystemSegmentVGrid,
                        [GroupTypeId.RebarArray] = ParameterGroupProxy.RebarArray,
                        [GroupTypeId.RebarSystemLayers] = ParameterGroupProxy.RebarSystemLayers,
                        [GroupTypeId.Reference] = ParameterGroupProxy.Reference,
                        [GroupTypeId.ReleasesMemberForces] = ParameterGroupProxy.ReleasesMemberForces,
                        [GroupTypeId.RotationAbout] = ParameterGroupProxy.RotationAbout,
                        [GroupTypeId.RouteAnalysis] = ParameterGroupProxy.RouteAnalysis,
                        [GroupTypeId.SecondaryEnd] = ParameterGroupProxy.SecondaryEnd,
                        [GroupTypeId.SegmentsFittings] = ParameterGroupProxy.SegmentsFittings,
                        [GroupTypeId.SlabShapeEdit] = ParameterGroupProxy.SlabShapeEdit,
                        [GroupTypeId.SplitProfileDimensions] = ParameterGroupProxy.SplitProfileDimensions,
                        [GroupTypeId.StairRisers] = ParameterGroupProxy.StairRisers,
                        [GroupTypeId.StairStringers] = ParameterGroupProxy.StairStringers,
                        [GroupTypeId.StairTreads] = ParameterGroupProxy.StairTreads,
                        [GroupTypeId.StairsCalculatorRules] = ParameterGroupProxy.StairsCalculatorRules,
                        [GroupTypeId.StairsOpenEndConnection] = ParameterGroupProxy.StairsOpenEndConnection,
                        [GroupTypeId.StairsSupports] = ParameterGroupProxy.StairsSupports,
                        [GroupTypeId.StairsTreadsRisers] = ParameterGroupProxy.StairsTreadsRisers,
                        [GroupTypeId.StairsWinders] = ParameterGroupProxy.StairsWinders,
                        [GroupTypeId.Structural] = ParameterGroupProxy.Structural,
                        [GroupTypeId.StructuralAnalysis] = ParameterGroupProxy.StructuralAnalysis,
                        [GroupTypeId.StructuralSectionGeometry] = ParameterGroupProxy.StructuralSectionGeometry,
                        [GroupTypeId.Support] = ParameterGroupProxy.Support,
                        [GroupTypeId.SystemtypeRisedrop] = ParameterGroupProxy.SystemtypeRisedrop,
                        [GroupTypeId.Termination] = ParameterGroupProxy.Termination,
                        [GroupTypeId.Text] = ParameterGroupProxy.Text,
                        [GroupTypeId.Title] = ParameterGroupProxy.Title,
                        [GroupTypeId.TranslationIn] = ParameterGroupProxy.TranslationIn,
                        [GroupTypeId.TrussFamilyBottomChord] = ParameterGroupProxy.TrussFamilyBottomChord,
                        [GroupTypeId.TrussFamilyDiagWeb] = ParameterGroupProxy.TrussFamilyDiagWeb,
                        [GroupTypeId.TrussFamilyTopChord] = ParameterGroupProxy.TrussFamilyTopChord,
                        [GroupTypeId.TrussFamilyVertWeb] = ParameterGroupProxy.TrussFamilyVertWeb,
                        [GroupTypeId.Underlay] = ParameterGroupProxy.Underlay,
                        [GroupTypeId.ViewCamera] = ParameterGroupProxy.ViewCamera,
                        [GroupTypeId.ViewExtents] = ParameterGroupProxy.ViewExtents,
                        [GroupTypeId.Visibility] = ParameterGroupProxy.Visibility,
                    };
                }

                // Callers get the stored dictionary itself, not a copy. Any change a caller makes
                // to it is seen by every later read. A group identifier that is not listed here
                // has no entry, so how a missing key is handled is up to the caller.
                return _forgeGroups;
            }
        }
    }
}
