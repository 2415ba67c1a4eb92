using ApiService.DTO.Enums;
using ApiService.DTO.Interfaces;
using ApiService.DTO.Rewards;
using System.Collections.Generic;

namespace ApiService.DTO.OnlineOrder
{
    /// <summary>
    /// One ordered line, priced, taxed and possibly discounted or paid by points.
    /// </summary>
    public class OnlineOrderItemModel : ITaxableItem
    {
        /// <summary>
        /// We would be using this as MenuItemId which could be either core or temporary MenuItem id.
        /// MenuItem comes from CatalogService(CatalogueContext)
        /// </summary>
        public int? FreeProductID { get; set; }

        /// <summary>
        /// Other records such as modifiers and menu-flow items point back to this Id.
        /// </summary>
        public long Id { get; set; }


        /// <summary>
        /// If an item is a core Bookkeeper Product then we get its ProductId set on this property.
        /// Otherwise, we would be getting this field null.
        /// </summary>
        public long ProductId { get; set; }
        public string DisplayName { get; set; }
        public string DisplayDescription { get; set; }
        public long OrderId { get; set; }
        public long PLU { get; set; }

        /// <summary>
        /// Related to save order command: this is the quantity of this item after redeeming reward.
        /// The quantity of this item was reduced in number by redeeming reward.
        /// If there are more items from the same menu item, reward will be redeemed on item with 1 quantity only.
        /// </summary>
        public int Quantity { get; set; }
        /// <summary>
        /// Plain int with no enum, so accepted values must be checked with whatever produces and
        /// consumes them.
        /// </summary>
        public int Type { get; set; }
        /// <summary>
        /// Distinct from UnitPrice; nullable, so it may be absent even when a price exists.
        /// </summary>
        public decimal? Value { get; set; }

        /// <summary>
        /// Related to save order command: this would be equal to initial unit price if step 1 or 2 subflows are not applied.
        /// When subflows are applied, this will be equal to total value/quantity
        /// </summary>
        public decimal UnitPrice { get; set; }

        /// <summary>
        /// Related to save order command: If the voucher wasn't applied this should be null. By default, it is null.
        /// CashierId field would come with value > 0. Make sure to check the vslidity of field.
        /// </summary>
        public long? RedeemedProductId { get; set; }
        /// <summary>
        /// Related to save order command: Whether the item was redeemed by points or not. By default, it is false.
        /// </summary>
        public bool IsRedeemedByPoints { get; set; }
        /// <summary>
        /// Related to save order command: If IsRedeemedByPoints is true, this is the sum of points value spent on those items.
        /// </summary>
        public decimal? PointsValue { get; set; }

        public OnlineOrderItemIngredientsChanges IngredientsChanges { get; set; }

        public string SpecialInstructions { get; set; }

        /// <summary>
        /// These ITaxableItem fields stay nullable until taxes and totals are calculated.
        /// </summary>
        public decimal? TaxBase { get; set; }
        public IEnumerable<TaxValue> Taxes { get; set; }
        public AppliedDiscountDollars AppliedDiscountDollars { get; set; }
        public decimal? GrossValue { get; set; }
        public decimal? NettValue { get; set; }
        public decimal? SaleValueInitial { get; set; }
        public decimal? SaleValueFinal { get; set; }

        /// <summary>
        /// Related to save order command: This is the quantity of items prior redeeming rewards.
        /// </summary>
        public int InitialQuantity { get; set; }
        /// <summary>
        /// When true, this item is left out of pricing sent to external partners.
        /// </summary>
        public bool ExcludeFromExternalPartnerPricing { get; set; }

        /// <summary>
        /// Related to save order command: this would be same as Initial Unit price if step 1 or 2 Menu Flow sub item are not applied.
        /// </summary>
        public decimal? InitialUnitPrice { get; set; }
        /// <summary>
        /// When true, the item is kept on the order but not shown to the customer.
        /// </summary>
        public bool IsHiddenFromUser { get; set; }

        /// <summary>
        /// Not available in Loyaltyv4
        /// </summary>
        public long VoucherId { get; set; }

        /// <summary>
        /// Related to save order command: This is the voucher code used to avail the discount on the whole menu flow upsell
        /// Not available in Loyaltyv4
        /// </summary>
        public string VoucherCode { get; set; }

        /// <summary>
        /// Related to save order command: this is the value discounted(including the initial discount) by voucher or rewards
        /// </summary>
        public OnlineOrderItemDiscount Discount { get; set; }

        /// <summary>
        /// Related to save order command: this is the list of rewards redeem record
        /// </summary>
        public IEnumerable<RewardRedemptionModel> RewardRedemptions { get; set; }
        public int? UpsellMenuFlowId { get; set; }
        public decimal? UpsellPrice { get; set; }
        /// <summary>
        /// Nullable so "not validated" is distinct from every validation result.
        /// </summary>
        public MenuFlowUpsellValidationResult? UpsellValidationResult { get; set; }
        public int? BrandId { get; set; }

        /// <summary>
        /// Points price of this item; separate from PointsValue, which holds points actually spent.
        /// </summary>
        public PointsCost PointsCost { get; set; }
        /// <summary>
        /// Set on a refund line to point at the item it refunds.
        /// </summary>
        public long? RefundedOrderItemId { get; set; }
        public bool IsRefunded { get; set; }
    }
}
