/*
 * Gives SingleCachedSubject a single ApiInfo value, with the two conversions it needs to move
 * between ApiInfo and the CacheableApiInfo form it stores.
 */
using System.Collections.Generic;
using System.Reactive.Subjects;
using ApiService.Services.Cache;
using NORRATEC.Interfaces.Enums;
using NORRATEC.Interfaces.Models;
using StrongInject;
using MITAREL.DependencyInjection.Abstractions;
using MITAREL.PersistentStorage.Abstractions;
using MITAREL.PersistentStorage.Rx.Subjects;
using MITAREL.PersistentStorage.Abstractions.Enums;

namespace ApiService.Services.Subjects
{
    public sealed class ApiInfoSubject : SingleCachedSubject<ApiInfo, CacheableApiInfo>
    {
        /// <summary>
        /// The base receives ClearCacheReason.None and a starting model with version 0.0.0 and an
        /// empty read-only feature list.
        /// </summary>
        public ApiInfoSubject(ICacheService cacheService) : base(cacheService, ClearCacheReason.None, CreateDefaultModel())
        {
        }

        static ApiInfo CreateDefaultModel() => new ApiInfo(
            new ApiVersion(0, 0, 0),
            new List<Feature>().AsReadOnly());

        protected override CacheableApiInfo ConvertModelToCachedData(ApiInfo data)
        {
            // Caching goes through the CacheableApiInfo constructor, and reading back goes through
            // its ToModel.
            return new CacheableApiInfo(data);
        }

        protected override ApiInfo ConvertCachedDataToModel(CacheableApiInfo cachedData)
        {
            return cachedData.ToModel();
        }
    }
}
