/*
 * Describes a member's saved favourite combo: menu flow, optional value, name, product exclusion
 * state and its items as a nested collection.
 */
using System.Collections.Generic;

using ApiService.DTO.Enums;

namespace ApiService.DTO.FavoriteCombos
{
    public class MemberFavouriteComboModel
    {
        public long Id { get; set; }
        public long MemberId { get; set; }
        public int MenuFlowId { get; set; }
        public decimal? Value { get; set; }
        public IEnumerable<MemberFavouriteComboItemModel> MemberFavouriteComboItems { get; set; }
        public string Name { get; set; }
        public ProductExclusionState State { get; set; }
    }
}
