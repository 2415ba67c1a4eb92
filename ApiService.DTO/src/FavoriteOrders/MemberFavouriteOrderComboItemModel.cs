/*
 * Holds one product chosen inside a favourite combo: its PLU, a whole-number quantity, an optional
 * value and four customisation lists, one per kind of change.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace ApiService.DTO.FavoriteOrders
{
    public class MemberFavouriteOrderComboItemModel
    {
        public long Id { get; set; }
        public long MemberFavouriteOrderCombosId { get; set; }
        public int MenuFlowPageId { get; set; }
        public long Plu { get; set; }
        public int Qty { get; set; }
        public decimal? Value { get; set; }
        /// <summary>
        /// None of the four lists has an initializer, so each is null, not empty, until assigned;
        /// check for null before enumerating.
        /// </summary>
        public IEnumerable<MemberFavouriteItemAdditionModel> MemberFavouriteOrderItemAdditions {get; set;}
        public IEnumerable<MemberFavouriteItemModificationModel> MemberFavouriteOrderItemModifications { get; set; }
        public IEnumerable<MemberFavouriteItemRemovalModel> MemberFavouriteOrderItemRemovals { get; set; }
        public IEnumerable<MemberFavouriteItemSwapModel> MemberFavouriteOrderItemSwaps { get; set; }

    }
}
