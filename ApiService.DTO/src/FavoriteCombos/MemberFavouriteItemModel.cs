/*
 * Describes a member's saved single favourite item by PLU and optional value, with four change
 * lists and a product exclusion state.
 */
using System.Collections.Generic;
using ApiService.DTO.Enums;
using ApiService.DTO.FavoriteOrders;

namespace ApiService.DTO.FavoriteCombos
{
    public class MemberFavouriteItemModel
    {
        public long Id { get; set; }
        public long MemberId { get; set; }
        public decimal? Value { get; set; }
        public long Plu { get; set; }
        /// <summary>
        /// Unlike the combo item, there is no quantity or menu flow page, only member, PLU and the
        /// addition, modification, removal and swap lists.
        /// </summary>
        public IEnumerable<MemberFavouriteItemAdditionModel> MemberFavouriteItemAdditions { get; set; }
        public IEnumerable<MemberFavouriteItemModificationModel> MemberFavouriteItemModifications { get; set; }
        public IEnumerable<MemberFavouriteItemRemovalModel> MemberFavouriteItemRemovals { get; set; }
        public IEnumerable<MemberFavouriteItemSwapModel> MemberFavouriteItemSwaps { get; set; }
        public ProductExclusionState State { get; set; }
    }
}
