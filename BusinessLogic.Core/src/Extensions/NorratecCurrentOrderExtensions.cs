/*
 * Chooses a default pickup time for the current order: the order type's value first, then the
 * location's, otherwise zero.
 */
using BusinessLogic.Core.Models;

namespace BusinessLogic.Core.Extensions
{
    public static class NorratecCurrentOrderExtensions
    {
        public static int GetDefaultPickupTime<T>(this NorratecCurrentOrder<T> currentOrder)
            where T : LocationModelBase
        {
            // A null order type or location, or a null pickup time, falls through to the next
            // source.
            return currentOrder.OrderType?.PickupTime
                   ?? currentOrder.Location?.PickupTime
                   ?? 0;
        }
    }
}
