using System.Collections.Generic;

namespace ZALLATRA.Logic.Model
{
    /// <summary>
    /// Service data for CableTray.
    /// </summary>
    public record CableTrayServiceData : ServiceData
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public CableTrayServiceData()
        {
            // All four sets start empty, so ids can be added without a null check, and an id added
            // twice is kept once. The single-id properties stay 0 until set.
            CoverClampIds = new HashSet<long>();
            CoverRetainerIds = new HashSet<long>();
            PartitionsIds = new HashSet<long>();
            MountIds = new HashSet<long>();
        }

        /// <summary>
        /// Gets or sets an id of accessories (tees, reducers, etc.).
        /// </summary>
        public long AccessoriesId { get; set; }

        /// <summary>
        /// Gets or sets an id of ladder bottom (bottom of CableTray with holes).
        /// </summary>
        public long LadderBottomId { get; set; }

        /// <summary>
        /// Gets or sets an id of CableTray's cover.
        /// </summary>
        public long CoverId { get; set; }

        /// <summary>
        /// Gets or sets cover clamp ids.
        /// </summary>
        public HashSet<long> CoverClampIds { get; set; }

        /// <summary>
        /// Gets or sets cover retainer ids.
        /// </summary>
        public HashSet<long> CoverRetainerIds { get; set; }

        /// <summary>
        /// Gets or sets CableTray's partitions Ids.
        /// </summary>
        public HashSet<long> PartitionsIds { get; set; }

        /// <summary>
        /// Gets or sets mounts Ids.
        /// </summary>
        public HashSet<long> MountIds { get; set; }
    }
}
