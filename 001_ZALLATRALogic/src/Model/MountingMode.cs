/*
 * All, plus five modes named like the En/Ru label pairs; defaults to Ceiling.
 */
#nullable enable
namespace ZALLATRA.Logic.Model;

public enum MountingMode
{
    All,
    Ceiling,
    CeilingFloor,
    Floor,
    Wall,
    WallFlatwise
}
