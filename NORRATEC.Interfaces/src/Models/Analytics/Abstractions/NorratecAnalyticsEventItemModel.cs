/*
 * Positional record describing one event item; PromoCode may be omitted and then stays null.
 */
namespace NORRATEC.Interfaces.Models.Analytics.Abstractions;
public record NorratecAnalyticsEventItemModel(long Id,
                                         string Name,
                                         decimal Price,
                                         int Quantity,
                                         int LocationNo,
                                         string PromoCode = null);
