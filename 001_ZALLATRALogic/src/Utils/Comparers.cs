/*
 * Exposes one shared NumbersStringComparer instance, which counts leading zeroes by default.
 */
namespace ZALLATRA.Logic.Utils
{
    public static class Comparers
    {
        public static NumbersStringComparer NumbersString { get; } = new NumbersStringComparer();
    }
}
