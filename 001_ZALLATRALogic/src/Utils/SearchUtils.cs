/*
 * Splits search text on spaces, commas, semicolons, periods and colons, dropping blank pieces;
 * null text throws NullReferenceException.
 */
using System.Linq;

namespace ZALLATRA.Logic.Utils
{
    public class SearchUtils
    {
        private static readonly char[] Separators = { ' ', ',', ';', '.', ':' };

        public static string[] SearchWords(string searchText)
        {
            return searchText.Split(Separators).Where(x => !string.IsNullOrWhiteSpace(x)).ToArray();
        }
    }
}
