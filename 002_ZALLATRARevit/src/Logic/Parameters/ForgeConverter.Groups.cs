/*
 * Translates the add-in's own parameter group enumeration, ParameterGroupProxy, into the
 * ForgeTypeId group identifiers that the Revit API exposes through GroupTypeId. The table is built
 * once, on the first read of the Groups property, and kept in the static _groups field, so every
 * later read returns the same dictionary without rebuilding it. A lookup takes a proxy value and
 * yields the Revit group identifier paired with it on one of the Add lines below. The mapping is
 * not one-to-one, because two proxy values share one Revit group, so it cannot be inverted without
 * losing which proxy value was used.
 */
using System.Collections.Generic;
using Autodesk.Revit.DB;
using ZALLATRA.Logic.Model.RevitProxy;

namespace ZALLATRA.Revit.Logic.Parameters
{ 
    public partial class ForgeConverter
    {
        /// <summary>
        /// Keys are ParameterGroupProxy values and values are the paired GroupTypeId identifiers. A
        /// proxy value that has no Add line below has no key, so indexing the dictionary with it
        /// throws KeyNotFoundException, while TryGetValue returns false. Because the property and
        /// its field are static, one table is shared by every ForgeConverter instance and every
        /// caller.
        /// </summary>
        private static Dictionary<ParameterGroupProxy, ForgeTypeId> Groups
        {
            get
            {
                // The null check makes the build lazy. The first read finds _groups null and fills
                // it, and later reads skip straight to the return, so the Add calls below run only
                // on a read that finds the field null.
                if (_groups == null)
                {
                    // The dictionary uses the default equality comparer for the enum key type, so
                    // a lookup matches on the proxy value itself.
                    _groups = new Dictionary<ParameterGroupProxy, ForgeTypeId>();

                    // PG_INVALID is given GroupTypeId.General rather than being left out, so a
                    // parameter whose proxy group is invalid still resolves to a Revit group
                    // instead of failing the lookup. For example,
                    // Groups[ParameterGroupProxy.PG_INVALID] returns the same identifier as
                    // Groups[ParameterGroupProxy.PG_GENERAL].
                    _groups.Add(ParameterGroupProxy.PG_INVALID, GroupTypeId.General);
                    _groups.Add(ParameterGroupProxy.PG_ADSK_MODEL_PROPERTIES, GroupTypeId.AdskModelProperties);
                    _groups.Add(ParameterGroupProxy.PG_ALTERNATE_UNITS, GroupTypeId.AlternateUnits);
                    _groups.Add(ParameterGroupProxy.PG_ANALYSIS_RESULTS, GroupTypeId.AnalysisResults);
                    _groups.Add(ParameterGroupProxy.PG_ANALYTICAL_ALIGNMENT, GroupTypeId.AnalyticalAlignment);
                    _groups.Add(ParameterGroupProxy.PG_ANALYTICAL_MODEL, GroupTypeId.AnalyticalModel);
                    _groups.Add(ParameterGroupProxy.PG_ANALYTICAL_PROPERTIES, GroupTypeId.AnalyticalProperties);
                    _groups.Add(ParameterGroupProxy.PG_AREA, GroupTypeId.Area);
                    _groups.Add(ParameterGroupProxy.PG_CONCEPTUAL_ENERGY_DATA, GroupTypeId.ConceptualEnergyData);
                    _groups.Add(ParameterGroupProxy.PG_CONCEPTUAL_ENERGY_DATA_BUILDING_SERVICES, GroupTypeId.ConceptualEnergyDataBuildingServices);
                    _groups.Add(ParameterGroupProxy.PG_CONSTRAINTS, GroupTypeId.Constraints);
                    _groups.Add(ParameterGroupProxy.PG_CONSTRUCTION, GroupTypeId.Construction);
                    // Proxy names use upper-case words split by underscores, while GroupTypeId
                    // names use Pascal case. For example, CONTINUOUSRAIL_BEGIN_BOTTOM_EXTENSION
                    // pairs with ContinuousrailBeginBottomExtension, with the joined rail word
                    // kept exactly as the Revit name spells it.
                    _groups.Add(ParameterGroupProxy.PG_CONTINUOUSRAIL_BEGIN_BOTTOM_EXTENSION, GroupTypeId.ContinuousrailBeginBottomExtension);
                    _groups.Add(ParameterGroupProxy.PG_CONTINUOUSRAIL_END_TOP_EXTENSION, GroupTypeId.ContinuousrailEndTopExtension);
                    _groups.Add(ParameterGroupProxy.PG_COUPLER_ARRAY, GroupTypeId.CouplerArray);
                    _groups.Add(ParameterGroupProxy.PG_CURTAIN_GRID, GroupTypeId.CurtainGrid);
                    // The N1 and N2 suffixes of the proxy names pair with lower-case n1 and n2 in
                    // the Revit names, as in CurtainGridn1. The same pattern recurs for the
                    // curtain mullion and profile entries further down.
                    _groups.Add(ParameterGroupProxy.PG_CURTAIN_GRID_N1, GroupTypeId.CurtainGridn1);
                    _groups.Add(ParameterGroupProxy.PG_CURTAIN_GRID_N2, GroupTypeId.CurtainGridn2);
                    _groups.Add(ParameterGroupProxy.PG_CURTAIN_GRID_HORIZ, GroupTypeId.CurtainGridHoriz);
                    _groups.Add(ParameterGroupProxy.PG_CURTAIN_GRID_U, GroupTypeId.CurtainGridU);
                    _groups.Add(ParameterGroupProxy.PG_CURTAIN_GRID_V, GroupTypeId.CurtainGridV);
                    _groups.Add(ParameterGroupProxy.PG_CURTAIN_GRID_VERT, GroupTypeId.CurtainGridVert);
                    _groups.Add(ParameterGroupProxy.PG_CURTAIN_MULLION_N1, GroupTypeId.CurtainMullionn1);
                    _groups.Add(ParameterGroupProxy.PG_CURTAIN_MULLION_N2, GroupTypeId.CurtainMullionn2);
                    _groups.Add(ParameterGroupProxy.PG_CURTAIN_MULLION_HORIZ, GroupTypeId.CurtainMullionHoriz);
                    _groups.Add(ParameterGroupProxy.PG_CURTAIN_MULLION_VERT, GroupTypeId.CurtainMullionVert);
                    _groups.Add(ParameterGroupProxy.PG_DATA, GroupTypeId.Data);
                    _groups.Add(ParameterGroupProxy.PG_DISPLAY, GroupTypeId.Display);
                    _groups.Add(ParameterGroupProxy.PG_DIVISION_GEOMETRY, GroupTypeId.DivisionGeometry);
                    _groups.Add(ParameterGroupProxy.PG_ELECTRICAL, GroupTypeId.Electrical);
                    _groups.Add(ParameterGroupProxy.PG_ELECTRICAL_ANALYSIS, GroupTypeId.ElectricalAnalysis);
                    _groups.Add(ParameterGroupProxy.PG_ELECTRICAL_CIRCUITING, GroupTypeId.ElectricalCircuiting);
                    // PG_ELECTRICAL_CIRCUITS is paired with GroupTypeId.ElectricalEngineering, not
                    // with an identifier named after circuits. Here the two names do not line up,
                    // so the pairing can only be learned from this line.
                    _groups.Add(ParameterGroupProxy.PG_ELECTRICAL_CIRCUITS, GroupTypeId.ElectricalEngineering);
                    _groups.Add(ParameterGroupProxy.PG_ELECTRICAL_LIGHTING, GroupTypeId.ElectricalLighting);
                    _groups.Add(ParameterGroupProxy.PG_ELECTRICAL_LOADS, GroupTypeId.ElectricalLoads);
                    _groups.Add(ParameterGroupProxy.PG_ENERGY_ANALYSIS, GroupTypeId.EnergyAnalysis);
                    _groups.Add(ParameterGroupProxy.PG_ENERGY_ANALYSIS_ADVANCED, GroupTypeId.EnergyAnalysisAdvanced);
                    _groups.Add(ParameterGroupProxy.PG_ENERGY_ANALYSIS_BLDG_CONS_MTL_THERMAL_PROPS, GroupTypeId.EnergyAnalysisBldgConsMtlThermalProps);
                    _groups.Add(ParameterGroupProxy.PG_ENERGY_ANALYSIS_BUILDING_DATA, GroupTypeId.EnergyAnalysisBuildingData);
                    _groups.Add(ParameterGroupProxy.PG_ENERGY_ANALYSIS_CONCEPTUAL_MODEL, GroupTypeId.EnergyAnalysisConceptualModel);
                    _groups.Add(ParameterGroupProxy.PG_ENERGY_ANALYSIS_DETAILED_AND_CONCEPTUAL_MODELS, GroupTypeId.EnergyAnalysisDetailedAndConceptualModels);
                    _groups.Add(ParameterGroupProxy.PG_ENERGY_ANALYSIS_DETAILED_MODEL, GroupTypeId.EnergyAnalysisDetailedModel);
                    _groups.Add(ParameterGroupProxy.PG_ENERGY_ANALYSIS_ROOM_SPACE_DATA, GroupTypeId.EnergyAnalysisRoomSpaceData);
                    _groups.Add(ParameterGroupProxy.PG_FABRICATION_PRODUCT_DATA, GroupTypeId.FabricationProductData);
                    _groups.Add(ParameterGroupProxy.PG_FIRE_PROTECTION, GroupTypeId.FireProtection);
                    _groups.Add(ParameterGroupProxy.PG_FITTING, GroupTypeId.Fitting);
                    _groups.Add(ParameterGroupProxy.PG_FLEXIBLE, GroupTypeId.Flexible);
                    _groups.Add(ParameterGroupProxy.PG_FORCES, GroupTypeId.Forces);
                    // PG_GENERAL maps to the same GroupTypeId.General as PG_INVALID above.
                    // Dictionary accepts repeated values but not repeated keys: Add throws
                    // ArgumentException when a key is already present. Each proxy value must
                    // therefore appear on exactly one line of this list, or the first read of
                    // Groups throws.
                    _groups.Add(ParameterGroupProxy.PG_GENERAL, GroupTypeId.General);
                    // The Revit side writes GeoLocation with a capital L, so the casing cannot be
                    // derived from splitting PG_GEOLOCATION at underscores. Each pairing is
                    // spelled out by hand for this reason.
                    _groups.Add(ParameterGroupProxy.PG_GEOLOCATION, GroupTypeId.GeoLocation);
                    _groups.Add(ParameterGroupProxy.PG_GEOMETRY, GroupTypeId.Geometry);
                    _groups.Add(ParameterGroupProxy.PG_GEOMETRY_POSITIONING, GroupTypeId.GeometryPositioning);
                    _groups.Add(ParameterGroupProxy.PG_GRAPHICS, GroupTypeId.Graphics);
                    _groups.Add(ParameterGroupProxy.PG_GREEN_BUILDING, GroupTypeId.GreenBuilding);
                    _groups.Add(ParameterGroupProxy.PG_IDENTITY_DATA, GroupTypeId.IdentityData);
                    // PG_IFC pairs with Ifc, so the acronym is not kept upper case on the Revit
                    // side.
                    _groups.Add(ParameterGroupProxy.PG_IFC, GroupTypeId.Ifc);
                    _groups.Add(ParameterGroupProxy.PG_INSULATION, GroupTypeId.Insulation);
                    _groups.Add(ParameterGroupProxy.PG_LENGTH, GroupTypeId.Length);
                    _groups.Add(ParameterGroupProxy.PG_LIGHT_PHOTOMETRICS, GroupTypeId.LightPhotometrics);
                    _groups.Add(ParameterGroupProxy.PG_LINING, GroupTypeId.Lining);
                    _groups.Add(ParameterGroupProxy.PG_MATERIALS, GroupTypeId.Materials);
                    _groups.Add(ParameterGroupProxy.PG_MECHANICAL, GroupTypeId.Mechanical);
                    _groups.Add(ParameterGroupProxy.PG_MECHANICAL_AIRFLOW, GroupTypeId.MechanicalAirflow);
                    _groups.Add(ParameterGroupProxy.PG_MECHANICAL_LOADS, GroupTypeId.MechanicalLoads);
                    _groups.Add(ParameterGroupProxy.PG_MOMENTS, GroupTypeId.Moments);
                    _groups.Add(ParameterGroupProxy.PG_NODES, GroupTypeId.Nodes);
                    _groups.Add(ParameterGroupProxy.PG_OVERALL_LEGEND, GroupTypeId.OverallLegend);
                    _groups.Add(ParameterGroupProxy.PG_PATTERN, GroupTypeId.Pattern);
                    _groups.Add(ParameterGroupProxy.PG_PATTERN_APPLICATION, GroupTypeId.PatternApplication);
                    _groups.Add(ParameterGroupProxy.PG_PHASING, GroupTypeId.Phasing);
                    _groups.Add(ParameterGroupProxy.PG_PLUMBING, GroupTypeId.Plumbing);
                    _groups.Add(ParameterGroupProxy.PG_PRIMARY_END, GroupTypeId.PrimaryEnd);
                    _groups.Add(ParameterGroupProxy.PG_PRIMARY_UNITS, GroupTypeId.PrimaryUnits);
                    _groups.Add(ParameterGroupProxy.PG_PROFILE, GroupTypeId.Profile);
                    _groups.Add(ParameterGroupProxy.PG_PROFILE_N1, GroupTypeId.Profilen1);
                    _groups.Add(ParameterGroupProxy.PG_PROFILE_N2, GroupTypeId.Profilen2);
                    _groups.Add(ParameterGroupProxy.PG_RAILING_SYSTEM_FAMILY_HANDRAILS, GroupTypeId.RailingSystemFamilyHandrails);
                    _groups.Add(ParameterGroupProxy.PG_RAILING_SYSTEM_FAMILY_SEGMENT_PATTERN, GroupTypeId.RailingSystemFamilySegmentPattern);
                    _groups.Add(ParameterGroupProxy.PG_RAILING_SYSTEM_FAMILY_TOP_RAIL, GroupTypeId.RailingSystemFamilyTopRail);
                    _groups.Add(ParameterGroupProxy.PG_RAILING_SYSTEM_SECONDARY_FAMILY_HANDRAILS, GroupTypeId.RailingSystemSecondaryFamilyHandrails);
                    _groups.Add(ParameterGroupProxy.PG_RAILING_SYSTEM_SEGMENT_PATTERN_REMAINDER, GroupTypeId.RailingSystemSegmentPatternRemainder);
                    _groups.Add(ParameterGroupProxy.PG_RAILING_SYSTEM_SEGMENT_PATTERN_REPEAT, GroupTypeId.RailingSystemSegmentPatternRepeat);
                    _groups.Add(ParameterGroupProxy.PG_RAILING_SYSTEM_SEGMENT_POSTS, GroupTypeId.RailingSystemSegmentPosts);
                    // The U and V grid segment entries keep the single-letter axis names on both
                    // sides, as the curtain grid U and V entries above do.
                    _groups.Add(ParameterGroupProxy.PG_RAILING_SYSTEM_SEGMENT_U_GRID, GroupTypeId.RailingSystemSegmentUGrid);
                    _groups.Add(ParameterGroupProxy.PG_RAILING_SYSTEM_SEGMENT_V_GRID, GroupTypeId.RailingSystemSegmentVGrid);
                    _groups.Add(ParameterGroupProxy.PG_REBAR_ARRAY, GroupTypeId.RebarArray);
                    _groups.Add(ParameterGroupProxy.PG_REBAR_SYSTEM_LAYERS, GroupTypeId.RebarSystemLayers);
                    _groups.Add(ParameterGroupProxy.PG_REFERENCE, GroupTypeId.Reference);
                    _groups.Add(ParameterGroupProxy.PG_RELEASES_MEMBER_FORCES, GroupTypeId.ReleasesMemberForces);
                    _groups.Add(ParameterGroupProxy.PG_ROTATION_ABOUT, GroupTypeId.RotationAbout);
                    _groups.Add(ParameterGroupProxy.PG_ROUTE_ANALYSIS, GroupTypeId.RouteAnalysis);
                    _groups.Add(ParameterGroupProxy.PG_SECONDARY_END, GroupTypeId.SecondaryEnd);
                    _groups.Add(ParameterGroupProxy.PG_SEGMENTS_FITTINGS, GroupTypeId.SegmentsFittings);
                    _groups.Add(ParameterGroupProxy.PG_SLAB_SHAPE_EDIT, GroupTypeId.SlabShapeEdit);
                    _groups.Add(ParameterGroupProxy.PG_SPLIT_PROFILE_DIMENSIONS, GroupTypeId.SplitProfileDimensions);
                    _groups.Add(ParameterGroupProxy.PG_STAIR_RISERS, GroupTypeId.StairRisers);
                    _groups.Add(ParameterGroupProxy.PG_STAIR_STRINGERS, GroupTypeId.StairStringers);
                    _groups.Add(ParameterGroupProxy.PG_STAIR_TREADS, GroupTypeId.StairTreads);
                    _groups.Add(ParameterGroupProxy.PG_STAIRS_CALCULATOR_RULES, GroupTypeId.StairsCalculatorRules);
                    _groups.Add(ParameterGroupProxy.PG_STAIRS_OPEN_END_CONNECTION, GroupTypeId.StairsOpenEndConnection);
                    _groups.Add(ParameterGroupProxy.PG_STAIRS_SUPPORTS, GroupTypeId.StairsSupports);
                    _groups.Add(ParameterGroupProxy.PG_STAIRS_TREADS_RISERS, GroupTypeId.StairsTreadsRisers);
                    _groups.Add(ParameterGroupProxy.PG_STAIRS_WINDERS, GroupTypeId.StairsWinders);
                    _groups.Add(ParameterGroupProxy.PG_STRUCTURAL, GroupTypeId.Structural);
                    _groups.Add(ParameterGroupProxy.PG_STRUCTURAL_ANALYSIS, GroupTypeId.StructuralAnalysis);
                    _groups.Add(ParameterGroupProxy.PG_STRUCTURAL_SECTION_GEOMETRY, GroupTypeId.StructuralSectionGeometry);
                    _groups.Add(ParameterGroupProxy.PG_SUPPORT, GroupTypeId.Support);
                    // The Revit side spells this one SystemtypeRisedrop, with type and drop in
                    // lower case. A name built mechanically from PG_SYSTEM_TYPE_RISE_DROP would
                    // not match it, which is another reason the pairing is written out entry by
                    // entry.
                    _groups.Add(ParameterGroupProxy.PG_SYSTEM_TYPE_RISE_DROP, GroupTypeId.SystemtypeRisedrop);
                    _groups.Add(ParameterGroupProxy.PG_TERMINATION, GroupTypeId.Termination);
                    _groups.Add(ParameterGroupProxy.PG_TEXT, GroupTypeId.Text);
                    _groups.Add(ParameterGroupProxy.PG_TITLE, GroupTypeId.Title);
                    _groups.Add(ParameterGroupProxy.PG_TRANSLATION_IN, GroupTypeId.TranslationIn);
                    _groups.Add(ParameterGroupProxy.PG_TRUSS_FAMILY_BOTTOM_CHORD, GroupTypeId.TrussFamilyBottomChord);
                    _groups.Add(ParameterGroupProxy.PG_TRUSS_FAMILY_DIAG_WEB, GroupTypeId.TrussFamilyDiagWeb);
                    _groups.Add(ParameterGroupProxy.PG_TRUSS_FAMILY_TOP_CHORD, GroupTypeId.TrussFamilyTopChord);
                    _groups.Add(ParameterGroupProxy.PG_TRUSS_FAMILY_VERT_WEB, GroupTypeId.TrussFamilyVertWeb);
                    _groups.Add(ParameterGroupProxy.PG_UNDERLAY, GroupTypeId.Underlay);
                    _groups.Add(ParameterGroupProxy.PG_VIEW_CAMERA, GroupTypeId.ViewCamera);
                    _groups.Add(ParameterGroupProxy.PG_VIEW_EXTENTS, GroupTypeId.ViewExtents);
                    // Any ParameterGroupProxy value without its own Add line in this list has no
                    // entry, so lookups for it fail as described above the property.
                    _groups.Add(ParameterGroupProxy.PG_VISIBILITY, GroupTypeId.Visibility);
                }

                // Returns the cached dictionary itself, not a copy. A caller that calls Add,
                // Remove or the indexer setter on it changes the table that every later reader of
                // Groups sees.
                return _groups;
            }
        }
    }
}
