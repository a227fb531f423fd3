using System.Collections.Generic;

namespace ZALLATRA.Logic.Model
{
    /// <summary>
    /// Service data for element.
    /// </summary>
    public record ServiceData
    {
        /// <summary>
        /// Cable tray ids.
        /// </summary>
        public HashSet<long> LinkedElementIds { get; set; }

        /// <summary>
        /// Constructor.
        /// </summary>
        public ServiceData() => LinkedElementIds = new HashSet<long>();

        /// <summary>
        /// Gets or sets value.
        /// </summary>
        public string Value { get; set; }
    }
}
