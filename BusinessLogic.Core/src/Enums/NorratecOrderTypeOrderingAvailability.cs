/*
 * Flags allow now, later, both (value 3), or neither (0).
 */
using System;

namespace BusinessLogic.Core.Enums
{
    [Flags]
    public enum NorratecOrderTypeOrderingAvailability
    {
        None = 0,
        OrderForNow = 1,
        OrderForLater = 2
    }
}
