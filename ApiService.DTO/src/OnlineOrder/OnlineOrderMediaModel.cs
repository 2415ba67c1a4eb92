using ApiService.DTO.Enums;
using System;

namespace ApiService.DTO.OnlineOrder
{
    /// <summary>
    /// One tender on an order; Value is the amount charged to this media.
    /// </summary>
    public class OnlineOrderMediaModel
    {
        public long Id { get; set; }
        public string MediaDescription { get; set; }
        public long MediaId { get; set; }
        public long OrderId { get; set; }
        public decimal Value { get; set; }

        /// <summary>
        /// In saving order step, before sending save tender command, you need to save transaction via
        /// POST api/transaction endpoint
        /// Response content body will be the transactionId
        /// Then, set this property with same value as the transaction id response 
        /// </summary>
        public Guid PaymentToken { get; set; }

        /// <summary>
        /// Whether the payment was accepted during saving order or not
        /// </summary>
        public PaymentType PaymentType { get; set; }

        /// <summary>
        /// Nullable, unlike PaymentToken, so a media can exist without a linked provider
        /// transaction.
        /// </summary>
        public Guid? PaymentTransactionId { get; set; }
        /// <summary>
        /// Flag read separately from IsFeeOrTip; both may be set independently.
        /// </summary>
        public bool IsTax { get; set; }

        /// <summary>
        /// For marking credit card type
        /// </summary>
        public CreditCardType? CreditCardType { get; set; }

        /// <summary>
        /// Tender description used in online ordering platform
        /// </summary>
        public string CustomerFriendlyName { get; set; }

        /// <summary>
        /// Flag representing whether a media can be considered as fee or tip
        /// </summary>
        public bool IsFeeOrTip { get; set; }
    }
}
