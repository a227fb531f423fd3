/*
 * Adds product details to Item, with a copy constructor and equality that requires the same
 * runtime type and compares only PartNr.
 */
using ZALLATRA.Data.Model.Items;

namespace ZALLATRA.Logic.Model
{
    public class ProductItem : Item
    {
        public string Description { get; set; }
        public string PartNr { get; set; }

        public string Type { get; set; }

        public string Material { get; set; }
        public string Unit { get; set; }

        public double Weight { get; set; }

        public ProductItem()
        {
        }

        /// <summary>
        /// Copies only the six properties declared here; nothing inherited from Item is assigned,
        /// and a null prototype throws.
        /// </summary>
        public ProductItem(ProductItem prototype)
        {
            Description = prototype.Description;
            PartNr = prototype.PartNr;
            Type = prototype.Type;
            Material = prototype.Material;
            Unit = prototype.Unit;
            Weight = prototype.Weight;
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }

            // Reference comparison, since == is not overloaded here.
            if (this == obj)
            {
                return true;
            }

            // A subclass instance never equals a ProductItem, even with the same PartNr.
            return obj.GetType() == GetType() && Equals((ProductItem)obj);
        }

        protected bool Equals(ProductItem other)
        {
            return PartNr == other.PartNr;
        }

        public override int GetHashCode()
        {
            // Two items with null PartNr are equal, so both must hash alike.
            if (PartNr == null)
            {
                return 0;
            }
            return PartNr.GetHashCode();
        }
    }
}
