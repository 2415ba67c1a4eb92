/*
 * Android picker handler that removes the native background and padding and opens the picker as
 * soon as it gains focus, not only on tap.
 */
using Android.Views;
using Microsoft.Maui.Platform;

namespace SolbeLio.Maui.MauiHandlers;

public class CustomPickerHandler : Microsoft.Maui.Handlers.PickerHandler
{
    protected override void ConnectHandler(MauiPicker platformView)
    {
        base.ConnectHandler(platformView);
        platformView.Background = null;
        platformView.SetPadding(0, 0, 0, 0);

        // There seems to be native label padding. This should remove it.
        platformView.SetIncludeFontPadding(false);

        platformView.FocusChange += OnFocusChange;
    }

    protected override void DisconnectHandler(MauiPicker platformView)
    {
        base.DisconnectHandler(platformView);
        // Pairs with the subscription in ConnectHandler, so the native view stops calling into
        // this handler after disconnect.
        platformView.FocusChange -= OnFocusChange;
    }
    
    private void OnFocusChange(object sender, Android.Views.View.FocusChangeEventArgs args)
    {
        if (args.HasFocus) PlatformView.PerformClick();
    }
}
