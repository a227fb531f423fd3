using System;
using System.Globalization;
using System.Text.RegularExpressions;

namespace ZALLATRA.Logic.Utils
{
    public static class NumberExtension
    {
        private static readonly Regex Number = new Regex(@"[-+]?\d+(?:[.,]\d+)?");

        /// <summary>
        /// Rounds to digits decimals, or to more where a small value would otherwise keep fewer than
        /// significantDigits significant digits: 1.23456 with (4, 2) gives 1.2346, 0.000123 gives
        /// 0.00012.
        /// </summary>
        public static double Round(this double value, int digits, int significantDigits)
        {
            var magnitude = value == 0 ? 0 : (int)Math.Floor(Math.Log10(Math.Abs(value)));
            return Math.Round(value, Math.Min(15, Math.Max(digits, significantDigits - 1 - magnitude)));
        }

        public static double RoundTo(this double value, int digits) => Math.Round(value, digits);

        public static string ToStringInvariant(this double value) => value.ToString(CultureInfo.InvariantCulture);

        /// <summary>
        /// The first number in the text, with a point or a comma as decimal separator; defaultValue
        /// when the text is null or holds none. "3000 мм" gives 3000, "1,5" gives 1.5.
        /// </summary>
        public static double FirstDouble(this string value, double defaultValue)
        {
            var match = Number.Match(value ?? "");
            return match.Success ? double.Parse(match.Value.Replace(',', '.'), CultureInfo.InvariantCulture) : defaultValue;
        }
    }
}
