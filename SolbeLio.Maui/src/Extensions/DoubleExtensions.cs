/*
 * Converts a density-independent value to pixels, truncating toward zero.
 */
using Microsoft.Maui.Devices;

namespace SolbeLio.Maui.Extensions;

public static class DoubleExtensions
{
    public static int DpToPx(this double dp)
    {
        return (int)(dp * DeviceDisplay.MainDisplayInfo.Density);
    }
}
