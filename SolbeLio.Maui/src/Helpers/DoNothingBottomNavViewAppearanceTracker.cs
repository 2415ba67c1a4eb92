using Google.Android.Material.BottomNavigation;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Platform.Compatibility;

namespace SolbeLio.Maui.Helpers;

/// <summary>
/// Intentionally empty, so Shell leaves the custom tab bar's look alone.
/// </summary>
public sealed class DoNothingBottomNavViewAppearanceTracker : IShellBottomNavViewAppearanceTracker
{
    public void ResetAppearance(BottomNavigationView bottomView)
    {
        // No implementation neeed for resetting appearance
    }

    public void SetAppearance(BottomNavigationView bottomView, IShellAppearanceElement appearance)
    {
        // No implementation neeed for setting appearance
    }

    public void Dispose()
    {
        // No implementation neeed for disposing
    }
}
