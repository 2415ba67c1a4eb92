/*
 * Root of a saved favourite order for a member, linked to OnlineOrderId. It keeps combos and
 * standalone items in two separate lists, each null until assigned, and LastOrderedDate reads as
 * DateTime.MinValue if never set.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace ApiService.DTO.FavoriteOrders
{
    public class MemberFavouriteOrderModel
    {
        public long Id { get; set; }
        public long MemberId { get; set; }
        public long OnlineOrderId { get; set; }
        public DateTime LastOrderedDate { get; set; }

        public IEnumerable<MemberFavouriteOrderComboModel> MemberFavouriteOrderCombos { get; set; }
        public IEnumerable<MemberFavouriteOrderItemsModel> MemberFavouriteOrderItems { get; set; }
    }
}
