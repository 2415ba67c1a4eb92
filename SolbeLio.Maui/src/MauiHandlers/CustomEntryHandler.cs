/*
 * Android entry handler that strips the native background and padding, turns off the selection
 * menu for password entries, and shows or hides the soft keyboard as focus changes. IsMenuVisible
 * is recomputed from IsPassword on connect and on each IsPassword update, and the action mode
 * callback created on connect is given this handler.
 */
using AndroidX.AppCompat.Widget;
using Android.Content;
using Android.Views;
using Android.Widget;
using Android.Views.InputMethods;
using Microsoft.Maui.Platform;

namespace SolbeLio.Maui.MauiHandlers;

public class CustomEntryHandler : Microsoft.Maui.Handlers.EntryHandler
{
    private Microsoft.Maui.Controls.Entry EntryView => (Microsoft.Maui.Controls.Entry)VirtualView;
    protected override void ConnectHandler(AppCompatEditText platformView)
    {
        // Computed before base.ConnectHandler runs, so text selectability already matches the
        // password setting.
        IsMenuVisible = !EntryView.IsPassword;
        platformView.SetTextIsSelectable(IsMenuVisible);
        base.ConnectHandler(platformView);
        platformView.Background = null;
        platformView.SetPadding(0, 0, 0, 0);

        platformView.CustomSelectionActionModeCallback = new CustomEntryActionModeCallbackHandler(this);

        // There seems to be native label padding. This should remove it.
        platformView.SetIncludeFontPadding(false);
    }

    public override void UpdateValue(string property)
    {
        switch (property)
        {
            case nameof(Microsoft.Maui.Controls.Entry.IsPassword):
                IsMenuVisible = !EntryView.IsPassword;
                PlatformView.LongClickable = IsMenuVisible;
                break;
            case nameof(Microsoft.Maui.Controls.Entry.IsFocused):
                var inputMethodManager = PlatformView.Context?.GetSystemService(Context.InputMethodService) as InputMethodManager;
                // The keyboard is shown only when the entry is focused and the device is in touch
                // mode; losing focus, or gaining it outside touch mode, hides it.
                if (EntryView.IsFocused && PlatformView.IsInTouchMode)
                    inputMethodManager?.ShowSoftInput(PlatformView, ShowFlags.Implicit);
                else
                    inputMethodManager?.HideSoftInputFromWindow(PlatformView.WindowToken, HideSoftInputFlags.None);
                break;
        }

        base.UpdateValue(property);
    }

    public bool IsMenuVisible { get; private set; } = true;
}
