using System;
using ApiService.DTO.Member;
using MITAREL.PersistentStorage.Abstractions;

namespace LocalStorageService.DTO.Member
{
    /// <summary>
    /// Stored member tier, pairing the tier id with its description.
    /// </summary>
    public class CacheableLocalMemberTierModel : CacheableItem
    {
        public int TierId { get; set; }

        public string TierDescription { get; set; }

        /// <summary>
        ///     For LiteDB serialization purposes only
        /// </summary>
        [Obsolete("For LiteDB serialization purposes only")]
        public CacheableLocalMemberTierModel()
        {
        }

        /// <summary>
        ///     Convert a value to a cacheable object
        /// </summary>
        /// <param name="model">Menus model</param>
        public CacheableLocalMemberTierModel(MemberTierModel model)
        {
            TierDescription = model.TierDescription;
            TierId = model.TierId;
        }
    }
}
