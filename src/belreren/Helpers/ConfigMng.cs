/*
 * Loads a Config from a JSON file at construction and writes it back on Save. Callers change
 * Instance's properties between the two.
 */
using System.IO;
using System.Text;
using Newtonsoft.Json;

namespace belreren.Helpers
{
    public class ConfigMng
    {
        private readonly string _path;

        public ConfigMng(string path)
        {
            _path = path;
            var bytes = path.ReadAllBytes();
            // A null byte array gives a fresh Config with defaults, and so does JSON that
            // deserializes to null. The tests show a null array for a missing file or a two-byte
            // file.
            Instance = (bytes == null ? null : JsonConvert.DeserializeObject<Config>(Encoding.UTF8.GetString(bytes))) ?? new Config();
        }

        public Config Instance { get; }

        public void Save()
        {
            using (var writer = new StreamWriter(_path.OpenWrite()))
            {
                // Writes the whole current Instance as indented JSON, null properties included.
                writer.Write(JsonConvert.SerializeObject(Instance, Formatting.Indented));
            }
        }
    }
}
