// Stand-in for the Kivikko.Json library (not served by any registry): the members the add-in
// calls, handing on to Newtonsoft.Json.
using System;
using System.IO;
using Newtonsoft.Json;

namespace Kivikko.Json
{
    public static class JsonUtils
    {
        /// <summary>
        /// Reads a JSON file into a new T. False when the file is missing or cannot be read.
        /// </summary>
        public static bool TryLoad<T>(string path, out T value)
        {
            value = default;

            try
            {
                if (!File.Exists(path))
                    return false;

                value = JsonConvert.DeserializeObject<T>(File.ReadAllText(path));
                return value != null;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Writes the object to the file as JSON, creating the folder when needed.
        /// </summary>
        public static void Save(string path, object value, bool writable)
        {
            var directory = Path.GetDirectoryName(path);

            if (!string.IsNullOrEmpty(directory))
                Directory.CreateDirectory(directory);

            File.WriteAllText(path, ToJson(value, writable));
        }

        /// <summary>
        /// Serializes the object; writable gives indented text.
        /// </summary>
        public static string ToJson(this object value, bool writable = false) =>
            JsonConvert.SerializeObject(value, writable ? Formatting.Indented : Formatting.None);

        public static T FromJson<T>(this string json) => JsonConvert.DeserializeObject<T>(json);
    }
}
