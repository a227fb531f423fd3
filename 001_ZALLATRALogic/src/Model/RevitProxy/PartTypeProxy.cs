namespace ZALLATRA.Logic.Model.RevitProxy
{
    /// <summary>
    /// Part types of MEP families. The values are Revit's PartType numbers, so a part type read
    /// from a family converts by a cast.
    /// </summary>
    public enum PartTypeProxy
    {
        Unknown = -1,
        ChannelCableTrayElbow = 35,
        ChannelCableTrayVerticalElbow = 36,
        ChannelCableTrayCross = 37,
        ChannelCableTrayTee = 38,
        ChannelCableTrayTransition = 39,
        ChannelCableTrayUnion = 40,
        ChannelCableTrayMultiPort = 42,
        LadderCableTrayElbow = 43,
        LadderCableTrayVerticalElbow = 44,
        LadderCableTrayCross = 45,
        LadderCableTrayTee = 46,
        LadderCableTrayTransition = 47,
        LadderCableTrayUnion = 48
    }
}
