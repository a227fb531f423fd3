namespace ZALLATRA.Logic.Model.RevitProxy
{
    /// <summary>
    /// The host's unit types. INTERNALLENGTH, the reverse table's name, is Length.
    /// </summary>
    public enum UnitTypeProxy
    {
        Undefined = -2,
        Length = 0,
        INTERNALLENGTH = Length
    }
}
