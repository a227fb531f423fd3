namespace ZALLATRA.Logic.Model.RevitProxy
{
    /// <summary>
    /// Shape of a cable tray type, numbered as Revit's CableTrayShape.
    /// </summary>
    public enum CableTrayShapeProxy
    {
        Channel = 1,
        Ladder = 2
    }
}
