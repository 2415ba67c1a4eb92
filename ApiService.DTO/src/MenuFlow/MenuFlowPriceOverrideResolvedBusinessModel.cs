/*
 * Holds price and giveaway settings for a menu flow and location as settable properties, with no
 * logic of its own.
 */
using ApiService.DTO.Enums;

namespace ApiService.DTO.MenuFlow
{
    public class MenuFlowPriceOverrideResolvedBusinessModel
    {
        public int? MenuFlowId { get; set; }
        public int? LocationId { get; set; }
        public decimal? Price { get; set; }

        /// <summary>
        /// Unlike the nullable values around it, this bool defaults to false when unset.
        /// </summary>
        public bool GiveAway { get; set; }
        public decimal? GiveAwayValue { get; set; }
        public GiveAwayDiscountTypeEnum GiveAwayDiscountType { get; set; }
        public int? GiveAwayNumberOfProductsLimit { get; set; }
        public decimal? GiveAwayAmountLimit { get; set; }
        public GiveForFreeOrder GiveAwayProductsOrder { get; set; }
    }
}
