/*
 * Holds the quantity of one product for a schedule, split by level into LevelProductQuantity
 * entries keyed by level id. The parameterised constructor builds a single-level entry from
 * instance quantities. Regroup then merges every entry that shares a part number into one
 * ProductQuantity, whose per-level entries pool the instance quantities of all merged entries on
 * that level. GetQuantity sums the selected levels, and GetProductGroup maps a product type to a
 * report group's order and name. Equality rests on Product alone.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ZALLATRA.Data.Model.Items;
using ZALLATRA.Logic.Resources;
using ZALLATRA.Logic.Utils;

namespace ZALLATRA.Logic.Model
{
    public class ProductQuantity : Item
    {
        public bool IsChecked { get; set; } = true;

        public Dictionary<long, LevelProductQuantity> LevelProductQuantities { get; } =
            new Dictionary<long, LevelProductQuantity>();

        /// <summary>
        /// Copies only the product, type and default quantity. LevelId stays 0 and
        /// LevelProductQuantities starts empty, so the calling constructor fills in the levels.
        /// </summary>
        public ProductQuantity(ProductQuantity productQuantity)
        {
            Product = productQuantity.Product;
            ProductType = productQuantity.ProductType;
            DefaultQuantity = productQuantity.DefaultQuantity;
        }

        /// <summary>
        /// Needs a non-empty collection, because First() supplies the product data. The lookup by
        /// each group's key relies on every input holding an entry under its own LevelId, as the
        /// single-level constructor creates.
        /// </summary>
        public ProductQuantity(IReadOnlyCollection<ProductQuantity> productQuantities) : this(productQuantities.First())
        {
            productQuantities
                .GroupBy(x => x.LevelId)
                .ForEach(x =>
                {
                    // For example, two inputs on level 5 with instance quantities [2] and [3]
                    // become one level-5 entry holding [2, 3].
                    LevelProductQuantities.Add(x.Key, new LevelProductQuantity(this, x.Key,
                        x.SelectMany(y => y.LevelProductQuantities[x.Key].InstanceQuantities).ToArray()));
                });
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="productType">Product type.</param>
        /// <param name="product">Product.</param>
        /// <param name="defaultQuantity">Default quantity.</param>
        /// <param name="levelId">Revit Level id.</param>
        /// <param name="instances">Instance quantities.</param>
        public ProductQuantity(ProductType productType, ProductItem product, double defaultQuantity, long levelId,
            params double[] instances)
        {
            ProductType = productType;
            Product = product;
            LevelId = levelId;
            DefaultQuantity = defaultQuantity;
            // The instance values collapse into a single summed element. For example, instances
            // 1.5 and 2.5 become [4], and no instances give [0].
            LevelProductQuantities.Add(levelId, new LevelProductQuantity(this, levelId, new[] { instances.Sum() }));
        }

        /// <summary>
        /// Product.
        /// </summary>
        public ProductItem Product { get; set; }

        /// <summary>
        /// Product type.
        /// </summary>
        public ProductType ProductType { get; set; }

        /// <summary>
        /// Default quantity.
        /// </summary>
        public double DefaultQuantity { get; set; }

        /// <summary>
        /// Revit level id.
        /// </summary>
        public long LevelId { get; }

        /// <summary>
        /// The method converts products types to report group.
        /// </summary>
        /// <param name="productType">Product type.</param>
        public static (int order, string name) GetProductGroup(ProductType productType)
        {
            // The order value ranks the report groups. Cable trays and their accessories share
            // group 0, followed by fittings (1), mounting (2) and fasteners (3); any other type
            // throws.
            switch (productType)
            {
                case ProductType.CableTray:
                case ProductType.CableTrayAccessories:
                    return (0, ProjectLocalization.Schedule_Group_CableTrays);
                case ProductType.Fitting:
                    return (1, ProjectLocalization.Schedule_Group_Fittings);
                case ProductType.Mounting:
                    return (2, ProjectLocalization.Schedule_Group_Mounting);
                case ProductType.Fastener:
                    return (3, ProjectLocalization.Schedule_Group_Fasteners);
                default: throw new ArgumentOutOfRangeException(nameof(productType), productType, null);
            }
        }

        /// <summary>
        /// Regroup products.
        /// </summary>
        /// <param name="items">Products list.</param>
        public static ProductQuantity[] Regroup(IEnumerable<ProductQuantity> items) =>
            items
                .GroupBy(x => x.Product.PartNr)
                .Select(x => new ProductQuantity(x.ToArray()))
                .ToArray();

        /// <summary>
        /// Returns product quantity.
        /// </summary>
        /// <param name="isReserve">Include product's reserve or not.</param>
        /// <param name="levels">List of levels.</param>
        public double GetQuantity(bool isReserve, IReadOnlyCollection<long> levels) =>
            LevelProductQuantities
                .Where(i => levels?.Contains(i.Key) ?? true)
                .Sum(i => i.Value.GetQuantity(isReserve));

        /// <summary>
        /// Takes the notes of the first level entry, in dictionary enumeration order, whose key is
        /// in levels. When none matches, FirstOrDefault gives a pair with a null Value, so the
        /// result is null. Unlike GetQuantity, a null levels list does not mean all levels.
        /// </summary>
        public string GetNotes(IReadOnlyCollection<long> levels) =>
            LevelProductQuantities
                .FirstOrDefault(i => levels.Contains(i.Key))
                .Value?
                .Notes;

        /// <inheritdoc/>
        public override bool Equals(object obj)
        {
            if (obj is null)
            {
                return false;
            }

            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            return obj.GetType() == GetType() && Equals((ProductQuantity) obj);
        }

        /// <summary>
        /// Equals and GetHashCode both use only Product. Two quantities of the same product are
        /// therefore equal whatever their levels or amounts.
        /// </summary>
        protected bool Equals(ProductQuantity other) => Equals(Product, other.Product);

        /// <inheritdoc/>
        public override int GetHashCode() => Product?.GetHashCode() ?? 0;
    }
}
