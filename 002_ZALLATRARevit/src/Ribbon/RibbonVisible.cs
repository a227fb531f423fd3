namespace ZALLATRA.Revit.Ribbon
{
    /// <summary>
    /// Where a ribbon item shows.
    /// </summary>
    public enum RibbonVisible
    {
        /// <summary>
        /// In every document, families included.
        /// </summary>
        All,

        /// <summary>
        /// In project documents only, not in the family editor.
        /// </summary>
        Project
    }
}
