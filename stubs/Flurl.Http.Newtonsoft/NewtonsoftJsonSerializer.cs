// Stand-in for Flurl.Http.Newtonsoft's NewtonsoftJsonSerializer: Flurl.Http 4's ISerializer handing on to Newtonsoft.Json.
using System.IO;
using System.Text;
using Flurl.Http.Configuration;
using Newtonsoft.Json;

namespace Flurl.Http.Newtonsoft
{
    /// <summary>
    /// Serializes request bodies and deserializes responses with Newtonsoft.Json, using the settings given.
    /// </summary>
    public class NewtonsoftJsonSerializer : ISerializer
    {
        private readonly JsonSerializerSettings _settings;

        public NewtonsoftJsonSerializer(JsonSerializerSettings settings)
        {
            _settings = settings;
        }

        public string Serialize(object obj) => JsonConvert.SerializeObject(obj, _settings);

        public T Deserialize<T>(string s) => JsonConvert.DeserializeObject<T>(s, _settings)!;

        /// <summary>
        /// Reads the stream as JSON text; the stream stays open for its owner (Flurl) to dispose.
        /// </summary>
        public T Deserialize<T>(Stream stream)
        {
            using var streamReader = new StreamReader(stream, Encoding.UTF8, true, 1024, leaveOpen: true);
            using var jsonReader = new JsonTextReader(streamReader);
            return JsonSerializer.Create(_settings).Deserialize<T>(jsonReader)!;
        }
    }
}
