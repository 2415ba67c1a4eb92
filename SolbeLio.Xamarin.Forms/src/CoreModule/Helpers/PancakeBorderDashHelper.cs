namespace SolbeLio.Xamarin.Forms.CoreModule.Helpers;

using System;
using global::Xamarin.Essentials;
using global::Xamarin.Forms.PancakeView;

public static class PancakeBorderDashHelper
{
    #region Public static methods

    /// <summary>
    /// Gets a DashPattern with a particular length.
    /// </summary>
    /// <param name="dashLength">Length of the dash on a high resolution iphone.</param>
    public static DashPattern GetDashPattern(int dashLength = 2)
    {
        // Scales the logical dash length by the screen density and rounds to whole pixels, e.g. 2
        // at density 3 gives 6. The pattern holds a single length.
        dashLength = (int)Math.Round(dashLength * DeviceDisplay.MainDisplayInfo.Density);
        return new DashPattern(new[] { dashLength });
    }

    #endregion
}
