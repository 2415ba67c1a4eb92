/*
 * Reports soft-keyboard state from window insets. On each insets pass it hands two values to the
 * callback: whether the IME is visible, and the IME bottom inset in density-independent units. It
 * then returns the insets unchanged. Disposing drops the callback, so later passes invoke nothing.
 */
using Android.Views;
using AndroidX.Core.View;

namespace SolbeLio.Maui.Listeners;

public class KeyboardInsetsListener : Java.Lang.Object, IOnApplyWindowInsetsListener
{
    private Action<bool, double>? _callback;

    public KeyboardInsetsListener(Action<bool, double> callback)
    {
        _callback = callback;
    }

    public WindowInsetsCompat? OnApplyWindowInsets(View? v, WindowInsetsCompat? insets)
    {
        var density = Microsoft.Maui.Devices.DeviceDisplay.Current.MainDisplayInfo.Density;
        var isKeyboardVisible = insets!.IsVisible(WindowInsetsCompat.Type.Ime());

        using var imeInsets = insets.GetInsets(WindowInsetsCompat.Type.Ime());
        // Converts pixels to density-independent units, e.g. 840 at density 2.8 gives 300.
        var insetBottom = imeInsets!.Bottom / density;

        _callback?.Invoke(isKeyboardVisible, insetBottom);

        return insets;
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing)
        {
            _callback = null;
        }

        base.Dispose(disposing);
    }


}
