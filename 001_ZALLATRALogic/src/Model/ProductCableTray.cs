/*
 * Builds an in-memory catalogue of cable tray products from an embedded semicolon-separated data
 * file, combined with fixed lists of tray types and materials. Constructing Products creates the
 * three materials and five tray types, then parses each data row into a ProductCableTray and adds
 * it to its type's CableTrays list. Types and materials turn their ids into localized code and
 * description strings when they are built, falling back to the raw id. Lookups then match by id
 * and, for single trays, by material and the three dimensions.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using ZALLATRA.Logic.Data;
using ZALLATRA.Logic.Model.RevitProxy;
using ZALLATRA.Logic.Resources;
using ZALLATRA.Logic.Utils;

namespace ZALLATRA.Logic.Model
{
    /// <summary>
    /// One catalogue row. Length, Height and Width are 0 when their field cannot be parsed as an
    /// integer, and Weight is 0 when its field cannot be parsed as a number.
    /// </summary>
    public class ProductCableTray
    {
        public ProductCableTrayType CableTrayType { get; set; }

        public ProductMaterial ProductMaterial { get; set; }

        public string Description { get; set; }

        public int Length { get; set; }

        public int Height { get; set; }

        public int Width { get; set; }

        public double Weight { get; set; }
    }

    public class ProductCableTrayType
    {
        /// <summary>
        /// Code and Description are set once here, so they stay as they were when the object was
        /// built. An id that is not in the dictionary leaves Image null.
        /// </summary>
        public ProductCableTrayType(CableTrayShapeProxy cableTrayShape, string id)
        {
            CableTrayShape = cableTrayShape;

            Id = id;

            Code = GetLocalizationCode(id);

            Description = GetLocalizationDescription(id);

            Image = Images.TryGetValue(id, out var image) ? image : null;
        }

        public CableTrayShapeProxy CableTrayShape { get; set; }

        public string Id { get; set; }

        public string Code { get; set; }

        public string Description { get; set; }

        public System.Drawing.Bitmap Image { get; set; }

        public List<ProductCableTray> CableTrays { get; set; } = new List<ProductCableTray>();

        /// <summary>
        /// An unknown id is returned unchanged, so it still works as a display code. The same holds
        /// for the description and for the material lookups below.
        /// </summary>
        private static string GetLocalizationCode(string value)
        {
            switch (value)
            {
                case "KP": return ProjectLocalization.Data_Type_KP;
                case "KP-P": return ProjectLocalization.Data_Type_KPP;
                case "LP": return ProjectLocalization.Data_Type_LP;
                case "LP-60": return ProjectLocalization.Data_Type_LP60;
                case "LPZ": return ProjectLocalization.Data_Type_LPZ;

                default: return value;
            }
        }

        private static string GetLocalizationDescription(string value)
        {
            switch (value)
            {
                case "KP": return ProjectLocalization.Data_Type_KP_Description;
                case "KP-P": return ProjectLocalization.Data_Type_KPP_Description;
                case "LP": return ProjectLocalization.Data_Type_LP_Description;
                case "LP-60": return ProjectLocalization.Data_Type_LP60_Description;
                case "LPZ": return ProjectLocalization.Data_Type_LPZ_Description;

                default: return value;
            }
        }

        private static readonly Dictionary<string, System.Drawing.Bitmap> Images = new Dictionary<string, System.Drawing.Bitmap>
        {
            { "KP", DataFiles.KP_Image },
            { "KP-P", DataFiles.KPP_Image },
            { "LP", DataFiles.LP_Image },
            { "LP-60", DataFiles.LP60_Image },
            { "LPZ", DataFiles.LPZ_Image }
        };
    }

    public class ProductMaterial
    {
        public ProductMaterial(string id)
        {
            Id = id;

            Code = GetLocalizationCode(id);

            Description = GetLocalizationDescription(id);
        }

        public string Id { get; set; }

        public string Code { get; set; }

        public string Description { get; set; }

        private static string GetLocalizationCode(string value)
        {
            switch (value)
            {
                case "L": return ProjectLocalization.Data_Material_L;
                case "M": return ProjectLocalization.Data_Material_M;
                case "N": return ProjectLocalization.Data_Material_N;

                default: return value;
            }
        }

        private static string GetLocalizationDescription(string value)
        {
            switch (value)
            {
                case "L": return ProjectLocalization.Data_Material_L_Description;
                case "M": return ProjectLocalization.Data_Material_M_Description;
                case "N": return ProjectLocalization.Data_Material_N_Description;

                default: return value;
            }
        }
    }

    public class Products
    {
        /// <summary>
        /// Fixed at 2, 3 and 4 and not read anywhere in this class.
        /// </summary>
        public int[] Classes { get; set; } = new [] { 2,3,4 };

        public ProductMaterial[] Materials { get; set; }

        public ProductCableTrayType[] CableTrayTypes { get; set; }

        public Products()
        {
            Materials = new []
            {
                new ProductMaterial("M"),
                new ProductMaterial("N"),
                new ProductMaterial("L")
            };

            CableTrayTypes = new []
            {
                new ProductCableTrayType(CableTrayShapeProxy.Channel, "KP"),
                new ProductCableTrayType(CableTrayShapeProxy.Channel, "KP-P"),
                new ProductCableTrayType(CableTrayShapeProxy.Ladder, "LP"),
                new ProductCableTrayType(CableTrayShapeProxy.Ladder, "LP-60"),
                new ProductCableTrayType(CableTrayShapeProxy.Ladder, "LPZ")
            };

            // The byte-order mark and zero-width space are trimmed only from the ends of the whole
            // text, not from each line. Splitting on '\n' and then trimming '\r' from each line
            // handles both LF and CRLF line endings.
            System.Text.Encoding.UTF8
                .GetString(DataFiles.CableTrays)
                .Trim('\uFEFF', '\u200B')
                .Split('\n')
                .ForEach(line =>
                {
                    if (string.IsNullOrWhiteSpace(line))
                        return;

                    // A row is expected to have at least seven fields: type id, material id,
                    // length, height, width, a description fragment and weight.
                    var values = line.Trim('\r').Split(';');
                    // A row whose type id matches no entry gives null, and the ?. below then drops
                    // the row without an error.
                    var cableTrayType = CableTrayTypes.FirstOrDefault(x => x.Id == values[0]);
                    var productMaterial = Materials.FirstOrDefault(x => x.Id == values[1]);

                    cableTrayType?.CableTrays.Add(new ProductCableTray
                    {
                        Description = cableTrayType.Code + values[5] + "-" + (productMaterial?.Code ?? values[1]),
                        Length = int.TryParse(values[2], out var length) ? length : 0,
                        Height = int.TryParse(values[3], out var height) ? height : 0,
                        Width = int.TryParse(values[4], out var width) ? width : 0,
                        Weight = double.TryParse(values[6].Replace(",", "."), NumberStyles.Float, CultureInfo.InvariantCulture, out var weight) ? weight.Round(4, 2) : 0,
                        CableTrayType = cableTrayType,
                        ProductMaterial = productMaterial
                    });
                });
        }

        /// <summary>
        /// Matching is exact and case-sensitive, and null is returned when no material has the id.
        /// </summary>
        public ProductMaterial GetMaterial(string id)
        {
            return Materials.FirstOrDefault(x => x.Id == id);
        }

        public ProductCableTrayType GetProductCableTrayType(string id)
        {
            return CableTrayTypes.FirstOrDefault(x => x.Id == id);
        }

        /// <summary>
        /// Returns the first tray of the given type whose material id and all three dimensions
        /// match exactly. It returns null when the type id or the combination is not found.
        /// </summary>
        public ProductCableTray GetProductCableTray(string id, string material, int length, int height, int width)
        {
            var productCableTrayType = CableTrayTypes.FirstOrDefault(x => x.Id == id);

            if (productCableTrayType == null)
                return null;

            // Because the ?. operator gives null for trays with an unknown material, those trays
            // are matched only when material is passed as null.
            return productCableTrayType.CableTrays.FirstOrDefault(x =>
                x.ProductMaterial?.Id == material && x.Length == length && x.Height == height && x.Width == width
            );
        }
    }
}
