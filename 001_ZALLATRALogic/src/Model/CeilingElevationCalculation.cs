/*
 * Two choices for ceiling elevation; AppSettings defaults to Calculate, not Default.
 */
#nullable enable
namespace ZALLATRA.Logic.Model;

public enum CeilingElevationCalculation
{
    Default,
    Calculate
}
