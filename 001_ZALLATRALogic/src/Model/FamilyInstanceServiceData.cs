namespace ZALLATRA.Logic.Model
{
    /// <summary>
    /// Service data for FamilyInstance.
    /// </summary>
    public record FamilyInstanceServiceData : ServiceData
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public FamilyInstanceServiceData() { }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="cableTrayId">CableTray Id.</param>
        /// <param name="hostId">Host Id.</param>
        public FamilyInstanceServiceData(long cableTrayId, long hostId = 0)
        {
            // The base constructor runs first, so LinkedElementIds already starts empty.
            CableTrayId = cableTrayId;

            // A hostId of 0 or below leaves HostId at 0, the same as omitting it.
            if (hostId > 0)
            {
                HostId = hostId;
            }
        }

        /// <summary>
        /// Gets or sets cable tray Id.
        /// </summary>
        public long CableTrayId { get; set; }

        /// <summary>
        /// Gets or sets host Id.
        /// </summary>
        public long HostId { get; set; }
    }
}
