/*
 * Portal pages with explicit numbers, so declaration order does not matter: StockAdjustments is 17
 * even though it is listed before Stocktakes at 16.
 */
namespace ApiService.DTO.Enums
{
    public enum PortalPageEnum
    {
        /// <summary>
        /// Sits at 9999, well outside the 1 to 19 page numbers.
        /// </summary>
        CustomButton = 9999,

        Clerks = 1,
        Products = 2,
        Printers = 3,
        Transactions = 4,
        Terminals = 5,
        MemberSetup = 6,
        MenuFlows = 7,
        CashDeposits = 8,
        ClockInOut = 9,
        Reports = 10,
        PortalConfig = 11,
        Schedules = 12,
        StockProduction = 13,
        Wages = 14,
        Dashboard = 15,
        StockAdjustments = 17,
        Stocktakes = 16,
        TableDesigner = 18,
        LocalOffers = 19
    }
}
