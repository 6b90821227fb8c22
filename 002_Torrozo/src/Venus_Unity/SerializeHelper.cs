/*
 * Reads the whole file and deserializes it to T with Json.NET's default settings.
 */
using System.IO;
using Newtonsoft.Json;
using Torrozo.Core.Util;

namespace Venus_Unity
{
    public class SerializeHelper : Singleton<SerializeHelper>
    {
        public T ReadFromJsonFile<T>(string path)
        {
            return JsonConvert.DeserializeObject<T>(File.ReadAllText(path));
        }
    }
}
