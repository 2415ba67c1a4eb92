using System;

namespace ApiService.DTO.Member
{
    /// <summary>
    /// Single Voucher issued
    /// </summary>
    public class MemberVoucherIssuedModel
    {
        /// <summary>
        /// Transaction in which the voucher was issued, as opposed to RedeemedTransactionId below.
        /// </summary>
        public long TransactionId { get; set; }

        public int TerminalNo { get; set; }

        /// <summary>
        /// Member Identifier
        /// </summary>
        public long MemberId { get; set; }

        /// <summary>
        /// Voucher Identifier
        /// </summary>
        public int VoucherId { get; set; }

        /// <summary>
        /// Code of issued Voucher
        /// </summary>
        public string VoucherCode { get; set; }

        /// <summary>
        /// Date when Voucher was issued
        /// </summary>
        public DateTime IssuedDate { get; set; }

        /// <summary>
        /// Date when Voucher was redeemed
        /// </summary>
        public DateTime? RedeemedDate { get; set; }

        /// <summary>
        /// When Voucher is redeemed transaction ID saved, to have link to it
        /// </summary>
        public long? RedeemedTransactionId { get; set; }

        // Total value of redemption transaction
        public decimal? RedeemedTransactionTotal { get; set; }

        /// <summary>
        /// The barcode number of redeemed Voucher
        /// </summary>
        public long? MemberCardNumber { get; set; }

        /// <summary>
        /// Marks Voucher as redeemed
        /// </summary>
        public bool IsRedeemed { get; set; }

        /// <summary>
        /// Expiry date of vouncher
        /// </summary>
        public DateTime ExpiryDate { get; set; }
    }
}
