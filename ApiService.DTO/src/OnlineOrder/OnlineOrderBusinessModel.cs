/*
 * Holds one online order as a flat, mutable data record: identifiers, timing, status, money
 * totals, and the collections of items, discounts, rewards, surcharges and media attached to it.
 * No logic runs here. Every member is an auto-property with a public setter, so callers fill and
 * read it directly. Nothing is validated, and related totals are not kept in step with each other.
 */
using System;
using System.Collections.Generic;
using ApiService.DTO.Enums;
using ApiService.DTO.Rewards;

namespace ApiService.DTO.OnlineOrder
{
    /// <summary>
    /// Because this is a record, two instances are equal when every property is equal. Collection
    /// properties are compared with their own Equals, which for lists and arrays means the same
    /// instance, so two orders with equal but separate item lists are not equal. A with-expression
    /// copies property references, so the copy shares its collections with the source.
    /// </summary>
    public record OnlineOrderBusinessModel
    {
        public long Id { get; set; }
        public Guid AccessToken { get; set; }
        public string Source { get; set; }
        public string SaleName { get; set; }
        public int PickupLocation { get; set; }

        /// <summary>
        /// Using this property gives a compiler warning that points to DesiredPickUpDate. The two
        /// are separate properties, and setting one does not change the other.
        /// </summary>
        [Obsolete("Please use DesiredPickUpDate")]
        public DateTime PickUpDate { get; set; }
        /// <summary>
        /// Nullable, unlike PickUpDate and AddedDate, so an order can exist with no ordered date
        /// recorded.
        /// </summary>
        public DateTime? OrderedDate { get; set; }
        public int TableNumber { get; set; }
        public bool IsDelivery { get; set; }
        public OnlineOrderStatus Status { get; set; }
        public long? MemberId { get; set; }
        public int? Covers { get; set; }
        public DateTime AddedDate { get; set; }
        public string ExtraInstructions { get; set; }
        public int DisplayNumber { get; set; }
        public Member.PartialMemberModel PartialMember { get; set; }
        public long? ClerkId { get; set; }
        public OnlineOrderType OnlineOrderType { get; set; }
        public OnlineOrderDeliveryDetailsBusinessModel DeliveryDetails { get; set; }
        public long? MasterOrderID { get; set; }
        public bool SendToKMS { get; set; }
        public bool SendToPrinters { get; set; }
        /// <summary>
        /// The totals from here down are nullable, so null (not given) stays distinct from a real
        /// total of zero.
        /// </summary>
        public decimal? TotalNettValue { get; set; }
        public decimal? TotalNettValueBeforeSaleDiscount { get; set; }
        public decimal? TotalGrossValue { get; set; }
        public decimal? TotalSaleValueInitial { get; set; }
        public decimal? TotalSaleValueFinal { get; set; }
        public IEnumerable<TaxValue> TotalTaxes { get; set; }
        public decimal? TotalLeftToPay { get; set; }
        public decimal? TotalPaid { get; set; }
        public int OrderTypeId { get; set; }
        public long? TransactionId { get; set; }
        public bool IsRated { get; set; }
        public bool SendReceiptOnEmail { get; set; }
        public int? LoyaltyAppId { get; set; }
        public IEnumerable<string> ReceiptNotificationEmailAdresses { get; set; }
        public long? FavouriteId { get; set; }
        /// <summary>
        /// Unlike the nullable totals, this defaults to 0 when unset, so zero cannot tell "no
        /// discount" apart from "not set".
        /// </summary>
        public decimal TotalSaleDiscountAppliedAmount { get; set; }
        /// <summary>
        /// Like every collection here, this is null unless assigned, so readers cannot assume an
        /// empty sequence.
        /// </summary>
        public IEnumerable<OnlineOrderItemModel> Items { get; set; }
        public IEnumerable<OnlineOrderMediaModel> Medias { get; set; }
        public AvailableDiscountsInfo AvailableDiscountsInfo { get; set; }
        public PointsRedemptionRequest PointsRedemptionRequest { get; set; }
        public PointsRedemptionSummary PointsRedemptionSummary { get; set; }
        public IEnumerable<OnlineOrderMenuFlowActivation> MenuFlowActivations { get; set; }
        public IEnumerable<OnlineOrderDiscount> OnlineDiscounts { get; set; }
        public bool POSPrepaid { get; set; }
        public string ExternalSaleName { get; set; }
        public DateTime? CanceledDate { get; set; }
        public IEnumerable<ActivatedOrderVoucherDetails> ActivatedVouchers { get; set; }
        public IEnumerable<RewardRedemptionModel> OrderRewardRedemptions { get; set; }
        public IEnumerable<RewardRedemptionModel> AllRewardRedemptions { get; set; }
        public IEnumerable<DiscountDollarsModel> DiscountDollars { get; set; }
        public OnlineOrderTipModel Tip { get; set; }
        public PointsCalculationResult PointsCalculationResult { get; set; }
        public DiscountDollarsPaymentsRequest DiscountDollarsPaymentsRequest { get; set; }
        public DiscountDollarsPaymentsSummary DiscountDollarsPaymentsSummary { get; set; }
        public PointsToBeAccruedCalculationResult PointsToBeAccruedCalculationResult { get; set; }
        /// <summary>
        /// Non-nullable, so an order built without setting it carries DateTime.MinValue rather than
        /// null.
        /// </summary>
        public DateTime DesiredPickUpDate { get; set; }
        public int? EstimatedPreparationTimeInMinutes { get; set; }
        public IEnumerable<OnlineOrderSurchargeModel> Surcharges { get; set; }
        public long? RefundedOrderId { get; set; }
        public string DeviceID { get; set; }
    }
}
