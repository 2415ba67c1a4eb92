/*
 * Stores a voucher issued to a member as a CacheableItem for local storage. The converting
 * constructor copies all twelve properties from a MemberVoucherIssuedModel, so a converted
 * instance carries the same values as the API model. LiteDB reads stored instances back through
 * the parameterless constructor.
 */
using System;
using ApiService.DTO.Member;
using MITAREL.PersistentStorage.Abstractions;

namespace LocalStorageService.DTO.Member
{
    public class CacheableLocalMemberVoucherIssuedModel : CacheableItem
    {
        public long TransactionId { get; set; }
        public int TerminalNo { get; set; }
        public long MemberId { get; set; }
        public int VoucherId { get; set; }
        public string VoucherCode { get; set; }
        public DateTime IssuedDate { get; set; }
        /// <summary>
        /// The redemption fields are nullable and are copied independently of IsRedeemed, so
        /// nothing here ties a null RedeemedDate to IsRedeemed being false.
        /// </summary>
        public DateTime? RedeemedDate { get; set; }
        public long? RedeemedTransactionId { get; set; }
        public decimal? RedeemedTransactionTotal { get; set; }
        /// <summary>
        /// A nullable long here, whereas CacheableLocalMemberModel holds the card number as a
        /// string.
        /// </summary>
        public long? MemberCardNumber { get; set; }
        public bool IsRedeemed { get; set; }
        /// <summary>
        /// Not nullable, so every instance has an expiry. One built by the parameterless
        /// constructor and never filled reads DateTime.MinValue.
        /// </summary>
        public DateTime ExpiryDate { get; set; }

        /// <summary>
        ///     For LiteDB serialization purposes only
        /// </summary>
        [Obsolete("For LiteDB serialization purposes only")]
        public CacheableLocalMemberVoucherIssuedModel()
        {
        }

        /// <summary>
        ///     Convert a value to a cacheable object
        /// </summary>
        /// <param name="model">Menus model</param>
        public CacheableLocalMemberVoucherIssuedModel(MemberVoucherIssuedModel model)
        {
            ExpiryDate = model.ExpiryDate;
            IsRedeemed = model.IsRedeemed;
            IssuedDate = model.IssuedDate;
            MemberCardNumber = model.MemberCardNumber;
            MemberId = model.MemberId;
            RedeemedDate = model.RedeemedDate;
            RedeemedTransactionId = model.RedeemedTransactionId;
            RedeemedTransactionTotal = model.RedeemedTransactionTotal;
            TerminalNo = model.TerminalNo;
            TransactionId = model.TransactionId;
            VoucherCode = model.VoucherCode;
            VoucherId = model.VoucherId;
        }
    }
}
