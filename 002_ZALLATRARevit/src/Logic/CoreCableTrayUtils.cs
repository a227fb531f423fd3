/*
 * Resolves cable trays from Revit elements, walks chains of connected trays and fittings, matches
 * trays to points, and reads and writes JSON service data in the shared parameter
 * AppConstants.SharedParameters.ZALLATRA_ServiceData. Family instances are linked to a tray
 * through that parameter. AddToServiceData records the instance id in the tray's data and the tray
 * and host ids in the instance's data. GetCableTray follows the instance's stored CableTrayId back
 * to the tray. Connector walks rely on GetConnectors and GetPartType to keep only connected end
 * connectors and cable tray or conduit fittings.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Electrical;
using Autodesk.Revit.UI;
using ZALLATRA.Logic.Application;
using ZALLATRA.Logic.Model;
using ZALLATRA.Logic.Utils;
using ZALLATRA.Revit.Documents;
using ZALLATRA.Revit.Logic.RevitVersions;
using ZALLATRA.Revit.Utils;
using Kivikko.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using Document = Autodesk.Revit.DB.Document;

namespace ZALLATRA.Revit.Logic
{
    public static class CoreCableTrayUtils
    {
        /// <summary>
        /// A tray returns itself. A family instance resolves through the CableTrayId in its service
        /// data, giving null when that id is zero or negative. Any other element gives null.
        /// </summary>
        public static CableTray GetCableTray(Element element)
        {
            switch (element)
            {
                case CableTray cableTray:
                    return cableTray;

                case FamilyInstance familyInstance:
                    return GetCableTrayFromServiceData(familyInstance);

                default:
                    return null;
            }
        }

        /// <summary>
        /// Selected elements with no tray are dropped. A tray reached through several selected
        /// instances appears once per instance, and the result runs from highest to lowest
        /// LevelOffset.
        /// </summary>
        public static CableTray[] GetSelectedCableTrays(UIDocument uiDocument) =>
            uiDocument.Selection.GetElementIds()
                .Select(x => uiDocument.Document.GetElement(x))
                .Select(GetCableTray)
                .Where(x => x != null)
                .OrderByDescending(x => x.LevelOffset).ToArray();

        /// <summary>
        /// The connector-0 list, which starts with the tray itself, is passed through Inverse and
        /// followed by the chain reached from the second connected end connector.
        /// </summary>
        public static IEnumerable<Element> GetElementsInLine(this CableTray cableTray)
        {
            // Crosses the connection to the first connector owned by another element and keeps
            // that element if it has connected end connectors. It then recurses from that
            // element's first connector whose Id differs from the one it was entered through. The
            // walk ends at an unconnected far end or at an element that is neither a tray nor a
            // matching fitting.
            IEnumerable<Element> GetRefElements(Connector connector)
            {
                if (connector == null)
                {
                    return Array.Empty<Element>();
                }
                var refElements = new List<Element>();
                var refConnector = connector.AllRefs.OfType<Connector>().FirstOrDefault(x => x.Owner.Id != connector.Owner.Id);
                var refElement = refConnector?.Owner;
                var nextConnectors = GetNextConnectors(refElement);
                if (nextConnectors.Any())
                {
                    refElements.Add(refElement);
                }
                // At a fitting with three connected ends, the Id ordering from GetConnectors
                // decides which single branch is followed.
                var nextConnector = nextConnectors.FirstOrDefault(x => x.Id != refConnector?.Id);
                refElements.AddRange(GetRefElements(nextConnector));
                return refElements;
            }

            // Fittings whose family part type is neither CableTray nor Conduit yield no
            // connectors, and neither does any other element, so the walk stops there.
            Connector[] GetNextConnectors(Element refElement)
            {
                switch (refElement)
                {
                    case FamilyInstance nextFamilyInstance when nextFamilyInstance.GetPartType() == PartType.CableTray || nextFamilyInstance.GetPartType() == PartType.Conduit:
                        return (nextFamilyInstance.MEPModel?.ConnectorManager).GetConnectors();

                    case CableTray nextCableTray:
                        return nextCableTray.ConnectorManager.GetConnectors();

                    default:
                        return Array.Empty<Connector>();
                }
            }

            var connector0Elements = new List<Element> { cableTray };
            var connector1Elements = new List<Element>();

            var connectors = cableTray.ConnectorManager.GetConnectors();
            // A tray with no connected ends yields just itself.
            if (connectors.Length > 0)
            {
                connector0Elements.AddRange(GetRefElements(connectors[0]));
            }

            if (connectors.Length > 1)
            {
                connector1Elements.AddRange(GetRefElements(connectors[1]));
            }

            return connector0Elements.Inverse().Concat(connector1Elements).ToList();
        }

        public static CableTray GetCableTrayByPoint(
            IReadOnlyCollection<CableTrayPoints> cableTrays,
            XYZ point)
        {
            // A tray that spans the point wins over one that merely has an end near it. Among
            // several matches the first in the collection is returned, and null when none match.
            var cableTray = cableTrays.FirstOrDefault(cableTray =>
                    IsPointBetweenCableTrayEndPoints(point, cableTray))
                ?? cableTrays.FirstOrDefault(cableTray =>
                    IsPointNearbyCableTrayEndPoints(point, cableTray));
            return cableTray?.CableTray;
        }

        public static CableTray[] GetCableTraysByPoint(
            IReadOnlyCollection<CableTrayPoints> cableTrays,
            XYZ point)
        {
            // Making the line unbound lets Project give the perpendicular foot even beyond the
            // tray ends. That projected point is then tested against the tray's end points.
            var betweenCableTrays = cableTrays
                .Where(cableTray =>
                {
                    var line = cableTray.CableTray.GetLine();
                    line.MakeUnbound();
                    return IsPointBetweenCableTrayEndPoints(line.Project(point).XYZPoint, cableTray);
                })
                .Select(x => x.CableTray).ToArray();
            // All spanning trays are returned. The end-proximity test runs only when none span,
            // and it may give an empty array.
            if (betweenCableTrays.Any())
            {
                return betweenCableTrays;
            }

            return cableTrays
                .Where(cableTray =>
                {
                    var line = cableTray.CableTray.GetLine();
                    line.MakeUnbound();
                    return IsPointNearbyCableTrayEndPoints(line.Project(point).XYZPoint, cableTray);
                })
                .Select(x => x.CableTray).ToArray();
        }

        /// <summary>
        /// Both end-point distances, as given by EstimatedDistanceTo, must be below the tray's
        /// LengthSquared.
        /// </summary>
        private static bool IsPointBetweenCableTrayEndPoints(XYZ point, CableTrayPoints cableTray) =>
            cableTray.EndPoint1.EstimatedDistanceTo(point) < cableTray.LengthSquared &&
            cableTray.EndPoint2.EstimatedDistanceTo(point) < cableTray.LengthSquared;

        /// <summary>
        /// Either end within 0.1 by EstimatedDistanceTo counts as nearby.
        /// </summary>
        private static bool IsPointNearbyCableTrayEndPoints(XYZ point, CableTrayPoints cableTray) =>
            cableTray.EndPoint1.EstimatedDistanceTo(point) < 0.1 ||
            cableTray.EndPoint2.EstimatedDistanceTo(point) < 0.1;

        public static CableTray GetCableTrayFromServiceData(FamilyInstance familyInstance)
        {
            var serviceData = GetServiceData(familyInstance);
            return serviceData.CableTrayId <= 0
                ? null
                : familyInstance.Document.GetElementAs<CableTray>(serviceData.CableTrayId);
        }

        /// <summary>
        /// A null element, a missing parameter, an unset value or blank JSON each give a new
        /// default FamilyInstanceServiceData.
        /// </summary>
        public static FamilyInstanceServiceData GetServiceData(this Element element)
        {
            var serviceDataParameter = element?.get_Parameter(AppConstants.SharedParameters.ZALLATRA_ServiceData);
            return serviceDataParameter == null || !serviceDataParameter.HasValue
                ? new FamilyInstanceServiceData()
                : FamilyInstanceServiceDataFromJson(serviceDataParameter.AsString());
        }

        /// <summary>
        /// For a variable typed CableTray, this overload is chosen over the Element one.
        /// </summary>
        public static CableTrayServiceData GetServiceData(this CableTray cableTray)
        {
            var serviceDataParameter = cableTray.get_Parameter(AppConstants.SharedParameters.ZALLATRA_ServiceData);
            return serviceDataParameter == null || !serviceDataParameter.HasValue
                ? new CableTrayServiceData()
                : CableTrayServiceDataFromJson(serviceDataParameter.AsString());
        }

        public static void AddMountToServiceData(this CableTray cableTray, FamilyInstance familyInstance) =>
            AddToServiceData(cableTray, familyInstance, 0, (data, id) => data.MountIds.Add(id));

        public static void AddMountToServiceData(this CableTray cableTray, FamilyInstance familyInstance, long hostId) =>
            AddToServiceData(cableTray, familyInstance, hostId, (data, id) => data.MountIds.Add(id));

        /// <summary>
        /// Parameter.Set needs an open Revit transaction. addAction adds the instance id to the
        /// tray's data, while the instance's data is replaced wholesale by the tray id and hostId
        /// (0 from the short overload). A missing parameter on either element silently skips that
        /// write.
        /// </summary>
        public static void AddToServiceData(this CableTray cableTray, FamilyInstance familyInstance, long hostId, Action<CableTrayServiceData, long> addAction)
        {
            var cableTrayServiceDataParameter = cableTray.get_Parameter(AppConstants.SharedParameters.ZALLATRA_ServiceData);
            // Parsing goes through CableTrayServiceDataFromJson, so the JSON written back carries
            // MountIds as merged on read.
            var cableTrayServiceData = CableTrayServiceDataFromJson(cableTrayServiceDataParameter?.AsString() ?? string.Empty);
            addAction(cableTrayServiceData, familyInstance.Id.GetValue());
            cableTrayServiceDataParameter?.Set(cableTrayServiceData.ToJson(writable: true));

            var familyInstanceServiceDataParameter = familyInstance.get_Parameter(AppConstants.SharedParameters.ZALLATRA_ServiceData);
            var familyInstanceServiceData = new FamilyInstanceServiceData(cableTray.Id.GetValue(), hostId);
            familyInstanceServiceDataParameter?.Set(familyInstanceServiceData.ToJson(writable: true));
        }

        private static CableTrayServiceData CableTrayServiceDataFromJson(string serviceDataJson)
        {
            // LinkedElementIds are appended to MountIds on every parse, so readers see one
            // combined mount list.
            var data = !string.IsNullOrWhiteSpace(serviceDataJson) ? serviceDataJson.FromJson<CableTrayServiceData>() : new CableTrayServiceData();
            if (data.LinkedElementIds.Any())
            {
                data.MountIds.AddRange(data.LinkedElementIds);
            }

            return data;
        }

        private static FamilyInstanceServiceData FamilyInstanceServiceDataFromJson(string serviceDataJson) =>
            string.IsNullOrWhiteSpace(serviceDataJson)
                ? new FamilyInstanceServiceData()
                : serviceDataJson.FromJson<FamilyInstanceServiceData>();

        internal static PartType GetPartType(this FamilyInstance familyInstance)
        {
            var partTypeParameter = familyInstance.Symbol.Family.get_Parameter(BuiltInParameter.FAMILY_CONTENT_PART_TYPE);
            // A family without the part type parameter yields (PartType)(-1) instead of throwing.
            return partTypeParameter == null ? (PartType)(-1) : (PartType)partTypeParameter.AsInteger();
        }

        /// <summary>
        /// A null manager, as from an instance without MEPModel, gives an empty array. Otherwise
        /// only connected End connectors are kept, ordered by Id, so indexes 0 and 1 are the two
        /// lowest-Id connected ends.
        /// </summary>
        internal static Connector[] GetConnectors(this ConnectorManager connectorManager) =>
            connectorManager?.Connectors
                .OfType<Connector>()
                .Where(x => x.IsConnected && x.ConnectorType == ConnectorType.End)
                .OrderBy(x => x.Id).ToArray()
            ?? Array.Empty<Connector>();
    }
}
