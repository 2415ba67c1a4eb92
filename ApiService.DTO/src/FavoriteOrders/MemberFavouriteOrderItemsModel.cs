/*
 * Holds one standalone product line of a favourite order. It is shaped like the combo item model,
 * but it links straight to the order through MemberFavouriteOrdersId and has no menu-flow page.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace ApiService.DTO.FavoriteOrders
{
    public class MemberFavouriteOrderItemsModel
    {
        public long Id { get; set; }
        public long MemberFavouriteOrdersId { get; set; }
        public long Plu { get; set; }
        public int Qty { get; set; }
        public decimal? Value { get; set; }
        /// <summary>
        /// The four customisation lists have no initializer, so each defaults to null rather than
        /// empty.
        /// </summary>
        public IEnumerable<MemberFavouriteItemAdditionModel> MemberFavouriteOrderItemAdditions { get; set; }
        public IEnumerable<MemberFavouriteItemModificationModel> MemberFavouriteOrderItemModifications { get; set; }
        public IEnumerable<MemberFavouriteItemRemovalModel> MemberFavouriteOrderItemRemovals { get; set; }
        public IEnumerable<MemberFavouriteItemSwapModel> MemberFavouriteOrderItemSwaps { get; set; }
    }
}
