/*
 * General display converter that turns model values into localized labels: material codes, ceiling
 * elevation modes, mounting modes, placements and product types. It also labels
 * CollectionViewGroup headers keyed by a ProductType or a LevelProxy, and display unit proxies.
 * Cases are tried in order and the first matching pattern wins. Anything unrecognized, null
 * included, is returned unchanged, and ConvertBack always returns null.
 */
using System;
using System.Windows.Data;
using ZALLATRA.Logic.Model;
using ZALLATRA.Logic.Model.RevitProxy;
using ZALLATRA.Logic.Resources;
using ZALLATRA.Logic.Utils;

namespace ZALLATRA.UI.ResourceDictionaries.Converters
{
    public class ModelConverter : IValueConverter
    {
        public static ModelConverter Instance { get; } = new();

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            switch (value)
            {
                // Material codes map to the short names from ProjectLocalization, with exact,
                // case-sensitive matching.
                case string materialCode:
                    return materialCode switch
                    {
                        "L" => ProjectLocalization.Data_Material_L,
                        "M" => ProjectLocalization.Data_Material_M,
                        "N" => ProjectLocalization.Data_Material_N,
                        _ => value
                    };
                // Each enum case below maps its listed members to UILocalization labels and
                // returns the input for any other member.
                case CeilingElevationCalculation calculationValue:
                    return calculationValue switch
                    {
                        CeilingElevationCalculation.Default => UILocalization.Label_CeilingHeightCalculation_Default,
                        CeilingElevationCalculation.Calculate => UILocalization.Label_CeilingHeightCalculation_Calculate,
                        _ => value
                    };
                case MountingMode mountingModeValue:
                    return mountingModeValue switch
                    {
                        MountingMode.All => UILocalization.Label_MountingMode_All,
                        MountingMode.Ceiling => UILocalization.Label_MountingMode_Ceiling,
                        MountingMode.CeilingFloor => UILocalization.Label_MountingMode_CeilingFloor,
                        MountingMode.Floor => UILocalization.Label_MountingMode_Floor,
                        MountingMode.Wall => UILocalization.Label_MountingMode_Wall,
                        MountingMode.WallFlatwise => UILocalization.Label_MountingMode_Wall_Flatwise,
                        _ => value
                    };
                // An unlisted Placement returns the enum value itself, equal to the input.
                case Placement placementMode:
                    return placementMode switch
                    {
                        Placement.Array => UILocalization.Label_Placement_Array,
                        Placement.Single => UILocalization.Label_Placement_Single,
                        _ => placementMode
                    };
                case ProductType productType:
                    return productType switch
                    {
                        ProductType.CableTray => UILocalization.Label_ProductType_CableTrays,
                        ProductType.Fitting => UILocalization.Label_ProductType_Fittings,
                        ProductType.Mounting => UILocalization.Label_ProductType_Mounting,
                        _ => value
                    };
                // Group headers are matched by the type of the group's Name. A ProductType Name
                // outside the three listed values returns the whole group object, not the enum.
                case CollectionViewGroup collectionViewGroup when collectionViewGroup.Name is ProductType enumValue:
                    return enumValue switch
                    {
                        ProductType.CableTray => UILocalization.Label_ProductType_CableTrays,
                        ProductType.Fitting => UILocalization.Label_ProductType_Fittings,
                        ProductType.Mounting => UILocalization.Label_ProductType_Mounting,
                        _ => value
                    };
                // For level groups the header text is the LevelProxy's Name.
                case CollectionViewGroup collectionViewGroup when collectionViewGroup.Name is LevelProxy proxyValue:
                    return proxyValue.Name;
                // Display unit proxies are shown as their GetDisplayUnit result.
                case DisplayUnitTypeProxy displayUnit:
                    return displayUnit.GetDisplayUnit();
                // Any other value, including groups whose Name is neither a ProductType nor a
                // LevelProxy, passes through unchanged.
                default:
                    return value;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter,
            System.Globalization.CultureInfo culture)
        {
            return null;
        }
    }
}
