/*
 * Array or single placement; AppSettings defaults to Array.
 */
#nullable enable
namespace ZALLATRA.Logic.Model;

public enum Placement
{
    Array,
    Single
}
