/*
 * Immutable discount-dollar balance and its accrual details. It is built either from values passed
 * in directly or from a cached record, copying both fields as they are, so the two sources give
 * the same shape.
 */
using ApiService.DTO.Member;
using SolbeLio.CoreModule.Cache;

namespace SolbeLio.CoreModule.Models
{
    public sealed class SolbeLioMemberDiscountDollars
    {
        public decimal Balance { get; }
        public AccrualInfoModel AccrualInfo { get; }

        public SolbeLioMemberDiscountDollars(decimal balance, AccrualInfoModel accrualInfo)
        {
            Balance = balance;
            AccrualInfo = accrualInfo;
        }

        public SolbeLioMemberDiscountDollars(CacheableSolbeLioMemberDiscountDollars cacheData)
        {
            Balance = cacheData.Balance;
            AccrualInfo = cacheData.AccrualInfo;
        }
    }
}
