/*
 * Holds only the last level identifier, a 64-bit value that starts at zero.
 */
#nullable enable
namespace ZALLATRA.Logic.Application;

public class RuntimeSettings
{
    public long LastLevelId { get; set; }
}
