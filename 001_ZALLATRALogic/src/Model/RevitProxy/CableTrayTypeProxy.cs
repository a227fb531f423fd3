/*
 * Describes a cable tray type by tray type, material, class and length, plus fitting families for
 * elbows, tee, cross, transition and union. The four-value constructor derives Name through
 * GetName, while the five-value one takes the name it is given. Clone copies every property into a
 * new instance through the private constructor.
 */
namespace ZALLATRA.Logic.Model.RevitProxy
{
    public class CableTrayTypeProxy : ElementProxy
    {
        /// <summary>
        /// Used only by Clone, whose initializer sets every property.
        /// </summary>
        private CableTrayTypeProxy()
        {
        }

        public CableTrayTypeProxy(ProductCableTrayType type, ProductMaterial material, int productClass, int productLength)
            : this(type, material, productClass, productLength, GetName(type, material, productClass, productLength))
        {
        }

        public CableTrayTypeProxy(ProductCableTrayType productCableTrayType, ProductMaterial productMaterial, int productClass, int productLength, string name)
        {
            Name = name;
            ProductCableTrayType = productCableTrayType;
            Material = productMaterial;
            Class = productClass;
            Length = productLength;
        }

        public ProductCableTrayType ProductCableTrayType { get; set; }

        public ProductMaterial Material { get; set; }

        public int Class { get; set; }

        public int Length { get; set; }

        public FamilyProxy Elbow { get; set; }

        public FamilyProxy ElbowIn { get; set; }

        public FamilyProxy ElbowOut { get; set; }

        public FamilyProxy Tee { get; set; }

        public FamilyProxy Cross { get; set; }

        public FamilyProxy Transition { get; set; }

        public FamilyProxy Union { get; set; }

        /// <summary>
        /// Class below 4 adds a "_class" segment, and spaces in the description become hyphens.
        /// With class 2, length 3000, type code A, description "Wide Tray" and material code B, the
        /// result is "ZALLATRA_2_A_3000_B_Wide-Tray". A null type leaves its segments empty, while
        /// a null material throws.
        /// </summary>
        public static string GetName(ProductCableTrayType type, ProductMaterial material, int @class, int length) =>
            $"ZALLATRA{(@class < 4 ? $"_{@class}" : "")}_{type?.Code}_{length}_{material.Code}_{type?.Description.Replace(" ", "-")}";

        public CableTrayTypeProxy Clone()
        {
            // Shallow copy: the FamilyProxy references are shared with the original, so editing a
            // fitting family through the clone also changes it for the original.
            return new CableTrayTypeProxy
            {
                Id = Id,
                Name = Name,
                ProductCableTrayType = ProductCableTrayType,
                Material = Material,
                Class = Class,
                Length = Length,
                Elbow = Elbow,
                ElbowIn = ElbowIn,
                ElbowOut = ElbowOut,
                Tee = Tee,
                Cross = Cross,
                Transition = Transition,
                Union = Union
            };
        }
    }
}
