/*
 * Build and release details held as strings, including version, timestamp, target customer and
 * target environment.
 */
using Newtonsoft.Json;

namespace ApiService.DTO.Auth
{
    public class ReleaseInfo
    {
        public string BuildPlatform { get; set; }
        public string BuildConfiguration { get; set; }
        public string Version { get; set; }
        /// <summary>
        /// Serialized under the JSON name CommitID while the property keeps the CommitId casing.
        /// </summary>
        [JsonProperty("CommitID")]
        public string CommitId { get; set; }
        public string Timestamp { get; set; }
        public string TargetCustomer { get; set; }
        public string TargetEnvironment { get; set; }
    }
}
