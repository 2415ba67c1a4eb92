/*
 * Holds one saved combo of a favourite order, with a whole-number quantity, an optional value and
 * the products chosen in it. MemberFavouriteOrderComboItems is null until assigned.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace ApiService.DTO.FavoriteOrders
{
    public class MemberFavouriteOrderComboModel
    {
        public long Id { get; set; }
        public int MenuFlowId { get; set; }
        public long MemberFavouriteOrdersId { get; set; }
        public int Qty { get; set; }
        public decimal? Value { get; set; }
        public IEnumerable<MemberFavouriteOrderComboItemModel> MemberFavouriteOrderComboItems { get; set; }
    }
}
