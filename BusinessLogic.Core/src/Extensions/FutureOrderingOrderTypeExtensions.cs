/*
 * Derives an order type's ordering availability as combinable flags, and forwards the
 * opening-hours and order-now checks to its ordering time info together with the location's time
 * zone id. The later-ordering flag comes from FutureOrderingExtensions.
 */
using ApiService.DTO.Location;
using BusinessLogic.Core.Enums;
using BusinessLogic.Interfaces.FutureOrdering;
using BusinessLogic.Interfaces.Models;

namespace BusinessLogic.Core.Extensions
{
    public static class FutureOrderingOrderTypeExtensions
    {
        public static NorratecOrderTypeOrderingAvailability GetOrderingAvailability(this IFutureOrderingOrderType orderType)
        {
            // Starts from None and ORs in OrderForNow and OrderForLater independently, so both,
            // either or neither flag can be set.
            var availability = NorratecOrderTypeOrderingAvailability.None;
            if (orderType.CanOrderNow())
            {
                availability |= NorratecOrderTypeOrderingAvailability.OrderForNow;
            }

            if (FutureOrderingExtensions.IsFutureOrderingAvailable(orderType))
            {
                availability |= NorratecOrderTypeOrderingAvailability.OrderForLater;
            }

            return availability;
        }

        public static NorratecOpeningHoursModel GetOpeningHours(this IFutureOrderingOrderType orderType)
        {
            // The time zone id goes along so the time info can judge opening hours in the
            // location's own zone.
            return orderType.OrderingTimeInfo.GetOpeningHours(orderType.LocationTimeZoneId);
        }

        public static bool CanOrderNow(this IFutureOrderingOrderType orderType)
        {
            return orderType.OrderingTimeInfo.CanOrderNow(orderType.LocationTimeZoneId);
        }
    }
}
