using System.Linq;

namespace ZALLATRA.Logic.Model
{
    public class LevelProductQuantity
    {
        public LevelProductQuantity(ProductQuantity productQuantity, long levelId)
        {
            ProductQuantity = productQuantity;
            LevelId = levelId;
        }

        public LevelProductQuantity(ProductQuantity productQuantity, long levelId, double[] instanceQuantities)
            : this(productQuantity, levelId)
        {
            InstanceQuantities = instanceQuantities;
        }

        public ProductQuantity ProductQuantity { get; }
        public long LevelId { get; }
        public double[] InstanceQuantities { get; set; }
        public double Reserve { get; set; }
        public string Notes { get; set; }

        /// <summary>
        /// Rounds the summed instance quantities up, with Reserve as a percentage when isReserve is
        /// set. Cable trays round up to whole multiples of DefaultQuantity, the tray length. For
        /// example, 7 with 10% reserve gives 7.7, which is 8 for a tray of length 4. InstanceQuantities
        /// must be set before calling.
        /// </summary>
        public double GetQuantity(bool isReserve) => System.Math.Ceiling(InstanceQuantities.Sum() * (isReserve ? 1d + Reserve / 100d : 1d) / (ProductQuantity.ProductType == ProductType.CableTray ? ProductQuantity.DefaultQuantity : 1d)) * (ProductQuantity.ProductType == ProductType.CableTray ? ProductQuantity.DefaultQuantity : 1d);
    }
}
