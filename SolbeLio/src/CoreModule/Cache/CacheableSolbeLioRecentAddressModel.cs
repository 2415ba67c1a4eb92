/*
 * Cached recently used delivery address: wraps the address in a CacheableNorratecAddressModel and
 * keeps the time it was last used.
 */
using System;
using BusinessLogic.Interfaces.Cache;
using SolbeLio.CoreModule.Models.Delivery;

namespace SolbeLio.CoreModule.Cache
{
    public class CacheableSolbeLioRecentAddressModel : CacheableItem
    {
        public CacheableNorratecAddressModel Address { get; set; }

        /// <summary>
        /// Copied as is from the source, so it keeps the source's DateTime kind.
        /// </summary>
        public DateTime LastUsed { get; set; }

        /// <summary>
        /// For LiteDB serialization purposes only
        /// </summary>
        [Obsolete("For LiteDB serialization purposes only")]
        public CacheableSolbeLioRecentAddressModel()
        {
        }

        public CacheableSolbeLioRecentAddressModel(SolbeLioRecentAddressModel data)
        {
            Address = new CacheableNorratecAddressModel(data.Address);
            LastUsed = data.LastUsed;
        }
    }
}
