/*
 * Sale record kinds numbered 0 (Sale) to 14 (ProductsNotSold) by declaration order, so inserting a
 * member shifts every later value.
 */
namespace ApiService.DTO.Enums
{
    public enum SaleType
    {
        Sale,
        NoSale,
        ReportReset,
        Wastage,
        CancelledSale,
        ProductionSheet,
        AccountPayment,
        TableSummary,
        PaidInOrOut,
        MemberSummary,
        AccountBalanceTransfer,
        ReportResetError,
        ClockOrBreakInOrOut,
        CashTransfer,
        ProductsNotSold
    }
}
