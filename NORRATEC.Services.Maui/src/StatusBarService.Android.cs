/*
 * Reads the Android status bar height, shows or hides the bar, and sets its icon contrast and
 * background colour for the current activity's window. The public interface members just forward
 * to private platform methods. Height and show/hide run on the calling thread. The colour change
 * is queued through the injected dispatcher onto the main thread, so it takes effect after the
 * call returns. Visibility and colour calls do nothing when there is no current activity or
 * window.
 */
using Android;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using AndroidX.Core.View;
using Java.Lang;
using Microsoft.Maui.Platform;
using NORRATEC.Mvvm.Interfaces;
using NORRATEC.Mvvm.Interfaces.Enums;
using System.Drawing;
using MITAREL.Core.Abstractions.Interfaces;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Devices;

namespace NORRATEC.Services.Maui;

public class StatusBarService : IStatusBarService
{
    readonly IMitarelDispatcher _mitarelDispatcher;

    public StatusBarService(IMitarelDispatcher mitarelDispatcher)
    {
        _mitarelDispatcher = mitarelDispatcher;
    }

    private double PlatformGetHeight()
    {
        // Stays -1 when there is no current activity or the platform dimension resource is not
        // found, so callers can tell a missing value from a real height.
        var statusBarHeight = -1.0;

        var resourceId = Platform.CurrentActivity?.Resources?.GetIdentifier("status_bar_height", "dimen", "android") ?? 0;
        if (resourceId > 0)
            statusBarHeight = Platform.CurrentActivity.Resources.GetDimensionPixelSize(resourceId) / DeviceDisplay.MainDisplayInfo.Density;

        return statusBarHeight;
    }

    private void PlatformShowStatusBar()
    {
        Platform.CurrentActivity?.Window?.ClearFlags(WindowManagerFlags.Fullscreen);
    }

    private void PlatformHideStatusBar()
    {
        Platform.CurrentActivity?.Window?.AddFlags(WindowManagerFlags.Fullscreen);
    }

    private void PlatformSetStatusBarContentColorStyle(ColorStyle statusBarContentColorStyle, Color? statusBarColor = null)
    {
        // Window changes are posted to the main thread, so this method returns before they apply.
        _mitarelDispatcher.BeginInvokeOnMainThread(
            () =>
            {
                var window = Platform.CurrentActivity?.Window;
                if (window == null)
                {
                    return;
                }

                using (var controller = WindowCompat.GetInsetsController(window, window.DecorView))
                {
                    // A light-appearance status bar draws dark icons, so Dark content maps to true
                    // and any other style to false.
                    controller.AppearanceLightStatusBars = statusBarContentColorStyle == ColorStyle.Dark;

                    // A null colour leaves the bar's current background unchanged and only the
                    // icon contrast is updated.
                    if (statusBarColor != null)
                    {
                        window.SetStatusBarColor(new Android.Graphics.Color(statusBarColor.Value.R, statusBarColor.Value.G, statusBarColor.Value.B, statusBarColor.Value.A));
                    }
                }
            });
    }

    #region IStatusBarService

    public double GetHeight() => PlatformGetHeight();

    public void ShowStatusBar() => PlatformShowStatusBar();

    public void HideStatusBar() => PlatformHideStatusBar();

    public void SetStatusBarContentColorStyle(ColorStyle statusBarContentColor, Color? statusBarColor = null)
    {
        PlatformSetStatusBarContentColorStyle(statusBarContentColor, statusBarColor);
    }

    #endregion
}
