/*
 * Copies the three version numbers of an ApiVersion into settable properties for caching, and
 * ToModel builds an ApiVersion from them again.
 */
using NORRATEC.Interfaces.Models;
using MITAREL.PersistentStorage.Abstractions;

namespace ApiService.Services.Cache
{
    public class CacheableApiVersion : CacheableItem
    {
        [System.Obsolete("For LiteDB serialization purposes only")]
        public CacheableApiVersion()
        {
        }

        public CacheableApiVersion(ApiVersion apiVersion)
        {
            Major = apiVersion.Major;
            Minor = apiVersion.Minor;
            Patch = apiVersion.Patch;
        }

        public int Major { get; set; }
        public int Minor { get; set; }
        public int Patch { get; set; }

        /// <summary>
        /// Each call builds a new ApiVersion from the current Major, Minor and Patch values.
        /// </summary>
        public ApiVersion ToModel()
            => new ApiVersion(Major, Minor, Patch);
    }
}
