/*
 * Gathers, on a Revit task, the cable trays and family instances whose name or family name starts
 * with one of two prefixes and that carry a non-blank ADSK_PartNr, groups them by part number, and
 * turns each group into one ProductQuantity per level. GetProductsInDocument first fills _levels,
 * which GetLevel(Element) uses to place elements by height, so the level list must be built before
 * the lazy group queries run. Trays report per-piece lengths in metres, while family instances
 * report ADSK_Count values and are typed as Fitting or Mounting.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Electrical;
using ZALLATRA.Logic.Application;
using ZALLATRA.Logic.Model;
using ZALLATRA.Logic.Model.RevitProxy;
using ZALLATRA.Logic.Utils;
using ZALLATRA.Revit.Async;
using ZALLATRA.Revit.Documents;
using ZALLATRA.Revit.Logic.RevitVersions;
using ZALLATRA.Revit.Utils;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace ZALLATRA.Revit.Logic
{
	public class RevitProductQuantitiesLogic
	{
		private readonly RevitContext _revitContext;
		/// <summary>
		/// Building-story levels in ascending elevation, rebuilt on each GetProductsInDocument
		/// call; while empty, the height fallback in GetLevel(Element) finds no level.
		/// </summary>
		private Level[] _levels = Array.Empty<Level>();
		public RevitProductQuantitiesLogic(RevitContext revitContext)
		{
			_revitContext = revitContext;
		}
		public async Task<ProductQuantity[]> GetProductsInDocument()
		{
			return await RevitTask.RunAsync(() =>
			{
				// A level without the story parameter counts as 0 and is dropped. Sorting by
				// elevation lets LastOrDefault pick the highest level at or below a point.
				_levels = _revitContext.Document
				 .GetElementsOfClass<Level>()
				 .Where(x => (x.get_Parameter(BuiltInParameter.LEVEL_IS_BUILDING_STORY)?.AsInteger() ?? 0) == 1)
				 .OrderBy(x=>x.Elevation)
				 .ToArray();

				// Both queries are deferred and run at the ToArray below, still inside the Revit
				// task and after _levels is set.
				IEnumerable<ProductQuantity> cableTrays = _revitContext.Document
					.GetElementsOfClass<CableTray>()
					.Where(x => (x.Name.StartsWith("ZALLATRA") || x.Name.StartsWith("ЭСКМ")) && HasPartNr(x))
					.GroupBy(x => x.get_Parameter(AppConstants.SharedParameters.ADSK_PartNr)?.AsString())
					.Where(x => !string.IsNullOrWhiteSpace(x.Key))
					.SelectMany(ProductQuantities);

				// Family instances are matched by their type's family name, not by the instance
				// name.
				IEnumerable<ProductQuantity> familyInstances = _revitContext.Document
				 .GetElementsOfClass<FamilyInstance>()
				 .Where(x => (x.Symbol.FamilyName.StartsWith("ZALLATRA") || x.Symbol.FamilyName.StartsWith("ЭСКМ")) && HasPartNr(x))
				 .GroupBy(x => x.get_Parameter(AppConstants.SharedParameters.ADSK_PartNr)?.AsString())
				 .Where(x => !string.IsNullOrWhiteSpace(x.Key))
				 .SelectMany(ProductQuantities);

				return cableTrays.Concat(familyInstances).ToArray();
			});
		}
		private IEnumerable<ProductQuantity> ProductQuantities(IGrouping<string, CableTray> group)
		{
			string partNr = group.Key!;
			// The first tray of the group alone supplies the item fields and the type description,
			// so differing values among trays sharing a part number are not reflected.
			CableTray cableTray = group.First();
			var cableTrayLevel = group.Select(x =>
			{
				// x is a CableTray, so overload resolution picks the MEPCurve overload of
				// GetLevel.
				LevelProxy level = GetLevel(x);
				// A tray without a curve location counts as 0 m. Feet are converted to millimetres,
				// rounded, then taken as metres (the unit of ADSK_Units and of the piece length
				// below), so 10 ft gives 3.048.
				double length = ((x.Location as LocationCurve)
					?.Curve.Length ?? 0)
					.Convert(Converting.FeetToMillimetres)
					.RoundTo(1) / 1000;
				return new
				{
					CableTray = x,
					Level = level,
					Length = length
				};
			}).ToArray();

			// Distinct and the Equals below depend on LevelProxy equality. Trays with no level
			// share the parameterless LevelProxy and form their own record.
			IEnumerable<LevelProxy> levels = cableTrayLevel.Select(x => x.Level).Distinct();

			string? typeSize = cableTray.GetCableTrayType().get_Parameter(BuiltInParameter.ALL_MODEL_DESCRIPTION)?.AsString();
			// Reads the second-to-last space-separated word of the type description (the piece
			// length before its unit) and divides it by 1000, so "…, 3000 мм" gives 3. A type with
			// no description gives 1.
			double defaultQuantity = typeSize != null ? Enumerable.Reverse(typeSize.Split(' ')).ElementAtOrDefault(1).FirstDouble(1000) / 1000 : 1;

			return levels.Select(level =>
			{
				ProductItem productItem = new ProductItem
				{
					Description = cableTray.get_Parameter(AppConstants.SharedParameters.ADSK_Description)?.AsString(),
					PartNr = partNr,
					Unit = cableTray.get_Parameter(AppConstants.SharedParameters.ADSK_Units)?.AsString()
								   ?? cableTray.GetCableTrayType().get_Parameter(AppConstants.SharedParameters.ADSK_Units)?.AsString(),
					Type = cableTray.get_Parameter(AppConstants.SharedParameters.ADSK_Type)?.AsString(),
					Weight = cableTray.get_Parameter(AppConstants.SharedParameters.ADSK_Weight)?.AsDouble() ?? 0
				};

				// Two trays of 3.048 and 1.5 m on one level give lengths [3.048, 1.5] alongside
				// the default piece quantity, for example 3.
				return new ProductQuantity(ProductType.CableTray, productItem, defaultQuantity, level.Id, cableTrayLevel.Where(x => Equals(x.Level, level)).Select(x => x.Length).ToArray());
			});
		}

		private IEnumerable<ProductQuantity> ProductQuantities(IGrouping<string, FamilyInstance> group)
		{
			string partNr = group.Key!;
			FamilyInstance familyInstance = group.First();
			ProductType productType = GetProductType(familyInstance);
			// A missing ADSK_Count counts as 1, so three uncounted instances on one level give [1,
			// 1, 1] with a default quantity of 1.
			var familyInstanceLevel = group.Select(x => new { FamilyInstance = x, Level = GetLevel(x), Count = x.get_Parameter(AppConstants.SharedParameters.ADSK_Count)?.AsDouble() ?? 1 })
				.ToArray();
			return familyInstanceLevel.Select(x => x.Level).Distinct().Select(level =>
			{
				ProductItem productItem = new ProductItem
				{
					Description = familyInstance.get_Parameter(AppConstants.SharedParameters.ADSK_Description)?.AsString(),
					PartNr = partNr,
					Unit = familyInstance.get_Parameter(AppConstants.SharedParameters.ADSK_Units)?.AsString()
								   ?? familyInstance.Symbol.get_Parameter(AppConstants.SharedParameters.ADSK_Units)?.AsString(),
					Type = familyInstance.get_Parameter(AppConstants.SharedParameters.ADSK_Type)?.AsString(),
					Weight = familyInstance.get_Parameter(AppConstants.SharedParameters.ADSK_Weight)?.AsDouble() ?? 0
				};

				return new ProductQuantity(productType, productItem, 1, level.Id, familyInstanceLevel.Where(x => Equals(x.Level, level)).Select(x => x.Count).ToArray());
			});
		}

		/// <summary>
		/// For trays, a missing level id falls back to ReferenceLevel rather than to a height
		/// search. Elevation is converted from internal units to millimetres.
		/// </summary>
		private LevelProxy GetLevel(MEPCurve cableTray)
		{
			Level? level = GetLevelById(cableTray) ?? cableTray.ReferenceLevel;
			if(level == null)
			{
				return new();
			}
			else
			{
				return new LevelProxy(level.Id.GetValue(), level.Name, UnitConverter.MillimetersFromInternal(level.Elevation));
			}
		}
		/// <summary>
		/// The 1e-6 tolerance lets a point sitting just under a level still match it. With levels
		/// at 0 and 10 ft, Z = 9.9999995 picks the 10 ft level. A point below the lowest level, or
		/// any other location kind, gives the parameterless LevelProxy. Curves are placed by their
		/// start point.
		/// </summary>
		private LevelProxy GetLevel(Element element)
		{
			Level? level = GetLevelById(element) ?? (element.Location switch
			{
				LocationPoint locationPoint => _levels.LastOrDefault(x => x.Elevation - 1e-6 <= locationPoint.Point.Z),
				LocationCurve locationCurve => _levels.LastOrDefault(x => x.Elevation - 1e-6 <= locationCurve.Curve.GetEndPoint(0).Z),
				_ => null
			});
			return level != null
				? new LevelProxy(level.Id.GetValue(), level.Name, UnitConverter.MillimetersFromInternal(level.Elevation))
				: new();
		}
		private Level? GetLevelById(Element element)
		{
			// A null LevelId gives null, so the callers fall back to their own lookup.
			return element.LevelId != null
				? _revitContext.Document.GetElementAs<Level>(element.LevelId)
				: default;

		}
		private static ProductType GetProductType(FamilyInstance familyInstance)
		{
			// Cable tray fittings (elbows, tees, crosses, transitions, unions) map to Fitting; the
			// mounts are multi-port, and a family missing the part-type parameter falls into the
			// default arm.
			return (PartTypeProxy)(familyInstance.Symbol.Family.get_Parameter(BuiltInParameter.FAMILY_CONTENT_PART_TYPE)?.AsInteger() ?? (int)PartTypeProxy.ChannelCableTrayMultiPort) switch
			{
				>= PartTypeProxy.ChannelCableTrayElbow and <= PartTypeProxy.LadderCableTrayUnion and not PartTypeProxy.ChannelCableTrayMultiPort => ProductType.Fitting,
				_ => ProductType.Mounting
			};
		}
		/// <summary>
		/// The parameter must exist, hold a value, and be non-blank. This overload is chosen for
		/// trays, and the Element overload is chosen for family instances.
		/// </summary>
		internal static bool HasPartNr(CableTray cableTray)
		{
			Parameter? parameter = cableTray.get_Parameter(AppConstants.SharedParameters.ADSK_PartNr);
			return parameter != null && parameter.HasValue && !string.IsNullOrWhiteSpace(parameter.AsString());
		}
		internal static bool HasPartNr(Element element)
		{
			Parameter? parameter = element.get_Parameter(AppConstants.SharedParameters.ADSK_PartNr);
			return parameter != null && parameter.HasValue && !string.IsNullOrWhiteSpace(parameter.AsString());
		}
	}
}
