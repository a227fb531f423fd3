using System.Linq;
using System.Text.RegularExpressions;

namespace ZALLATRA.Revit.Utils
{
    public static class NameUtils
    {
        /// <summary>
        /// "name N", with N one more than the highest number among the names "name N" taken;
        /// a bare "name" counts as 0. With "A" and "A 2" taken the answer is "A 3"; with none, "A 1".
        /// </summary>
        public static string GetNextName(string name, string[] names)
        {
            var pattern = new Regex($"^{Regex.Escape(name)}(?: (\\d+))?$");
            var last = names
                .Select(x => pattern.Match(x))
                .Where(x => x.Success)
                .Select(x => x.Groups[1].Success ? int.Parse(x.Groups[1].Value) : 0)
                .DefaultIfEmpty(0)
                .Max();

            return $"{name} {last + 1}";
        }
    }
}
