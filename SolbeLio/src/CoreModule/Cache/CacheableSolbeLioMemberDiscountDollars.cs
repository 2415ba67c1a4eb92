/*
 * Cached discount dollars for a member: the balance and its accrual info, both copied from a
 * SolbeLioMemberDiscountDollars when the object is built.
 */
using ApiService.DTO.Member;
using System;
using SolbeLio.CoreModule.Models;

namespace SolbeLio.CoreModule.Cache
{
    public class CacheableSolbeLioMemberDiscountDollars : CacheableItem
    {
        public decimal Balance { get; set; }

        public AccrualInfoModel AccrualInfo { get; set; }

        /// <summary>
        /// For LiteDB serialization purposes only
        /// </summary>
        [Obsolete("For LiteDB serialization purposes only")]
        public CacheableSolbeLioMemberDiscountDollars()
        {
        }

        public CacheableSolbeLioMemberDiscountDollars(SolbeLioMemberDiscountDollars discountDollars)
        {
            Balance = discountDollars.Balance;
            AccrualInfo = discountDollars.AccrualInfo;
        }
    }
}
