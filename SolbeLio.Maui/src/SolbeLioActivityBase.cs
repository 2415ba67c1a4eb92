using Android.App;
using Android.OS;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using Microsoft.Maui.ApplicationModel;
using SolbeLio.Maui.Helpers;
using NORRATEC.Maui.Platforms.Android.Base;

namespace SolbeLio.Maui;

/// <summary>
/// Android base activity, containing Android specific initialization and configuration.
/// </summary>
public abstract class SolbeLioActivityBase : NorratecActivityBase
{
    protected override void OnCreate(Bundle savedInstanceState)
    {
        base.OnCreate(savedInstanceState);

        // The splash screen API with exit-animation listeners exists only on Android 12 (API 31)
        // and later; older versions skip this step.
        if (Build.VERSION.SdkInt >= BuildVersionCodes.S)
        {
            SplashScreen?.SetOnExitAnimationListener(new NoAnimationSplashScreenListener());
        }
        // Runs after base.OnCreate so the activity is created before the platform helpers bind to
        // it.
        Microsoft.Maui.ApplicationModel.Platform.Init(this, savedInstanceState);
    }

    /// <summary>
    /// Dispatches a touch screen motion event.
    /// </summary>
    /// <param name="e">The motion event being dispatched.</param>
    /// <returns>Returns 'true' if the event was handled, 'false' otherwise.</returns>
    /// <remarks>
    /// This method overrides the default touch event dispatching behavior.
    /// It checks if the event's action is a touch-down event.
    /// If the currently focused view is an EditText and the touch event occurred outside its boundaries, 
    /// this method will clear the focus of the EditText and hide the soft keyboard.
    /// Finally, the method calls the base class implementation to continue the standard event dispatching process.
    /// </remarks>
    public override bool DispatchTouchEvent(MotionEvent e)
    {
        if (e.Action == MotionEventActions.Down)
        {
            if (CurrentFocus is EditText focusedEditText)
            {
                var outLocation = new int[2];
                focusedEditText.GetLocationOnScreen(outLocation);
                float x = outLocation[0];
                float y = outLocation[1];
                // The field's bounds are widened by 15 pixels on every side, so a tap just outside
                // the edge still counts as inside and keeps the keyboard open.
                var rect = new Android.Graphics.Rect(
                    (int)x - 15, (int)y - 15, 
                    (int)x + focusedEditText.Width + 15, 
                    (int)y + focusedEditText.Height + 15);
                // RawX and RawY are screen coordinates, matching GetLocationOnScreen; the
                // view-relative X and Y would not line up with this rectangle.
                if (!rect.Contains((int)e.RawX, (int)e.RawY))
                {
                    focusedEditText.ClearFocus();
                    var imm = GetSystemService(InputMethodService) as InputMethodManager;
                    imm?.HideSoftInputFromWindow(focusedEditText.WindowToken, 0);
                }
            }
        }

        // The event is always passed on, so a tap outside the field still reaches its target after
        // the keyboard is hidden.
        return base.DispatchTouchEvent(e);
    }
}
