/*
 * Holds an ApiInfo in a form the cache can store, and ToModel turns it back into an ApiInfo.
 */
using System.Collections.Generic;
using System.Linq;
using NORRATEC.Interfaces.Enums;
using NORRATEC.Interfaces.Models;
using MITAREL.PersistentStorage.Abstractions;

namespace ApiService.Services.Cache
{
    public class CacheableApiInfo : CacheableItem
    {
        [System.Obsolete("For LiteDB serialization purposes only")]
        public CacheableApiInfo()
        {
        }

        public CacheableApiInfo(ApiInfo apiInfo)
        {
            ApiVersion = new CacheableApiVersion(apiInfo.ApiVersion);
            // ToList copies the features into a new list, so the stored value does not depend on
            // the caller's sequence.
            AvailableFeatures = apiInfo.AvailableFeatures.ToList();
        }

        public CacheableApiVersion ApiVersion { get; set; }
        public IEnumerable<Feature> AvailableFeatures { get; set; }

        public ApiInfo ToModel()
            => new ApiInfo(ApiVersion.ToModel(), AvailableFeatures);
    }
}
