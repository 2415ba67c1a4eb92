/*
 * Describes one item inside a member's favourite combo: the combo it belongs to, its PLU,
 * quantity, optional value and menu flow page. Its additions, modifications, removals and swaps
 * reuse the favourite-order models.
 */
using System.Collections.Generic;

using ApiService.DTO.FavoriteOrders;

namespace ApiService.DTO.FavoriteCombos
{
    public class MemberFavouriteComboItemModel
    {
        public long Id { get; set; }
        public long MemberFavouriteCombosId { get; set; }
        /// <summary>
        /// Plu is a long here, matching MemberFavouriteItemModel.
        /// </summary>
        public long Plu { get; set; }
        public int Qty { get; set; }
        public decimal? Value { get; set; }
        public int MenuFlowPageId { get; set; }
        public IEnumerable<MemberFavouriteItemAdditionModel> MemberFavouriteComboItemAdditions { get; set; }
        public IEnumerable<MemberFavouriteItemModificationModel> MemberFavouriteComboItemModifications { get; set; }
        public IEnumerable<MemberFavouriteItemRemovalModel> MemberFavouriteComboItemRemovals { get; set; }
        public IEnumerable<MemberFavouriteItemSwapModel> MemberFavouriteComboItemSwaps { get; set; }
    }
}
