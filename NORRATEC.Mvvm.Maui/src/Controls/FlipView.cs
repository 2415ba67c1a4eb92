/*
 * Shows two views stacked in one grid and animates a card-style flip between them around the Y
 * axis. Assigning FrontView or BackView adds that view to the grid, and the back view is turned
 * edge-on so only the front shows. Changing IsFlipped starts one of two async flip routines, and
 * IsAnimationRunning stays true while a flip runs. Each flip can scale the whole control down
 * first, turns the visible face away over half of FlipAnimationLength, turns the other face in
 * over the other half, and then scales back. Android uses slightly different angles plus an
 * opacity swap between the faces.
 */
using Microsoft.Maui.Controls;
using Microsoft.Maui.Devices;
using Microsoft.Maui;
using Microsoft.Maui.Graphics;
using System;
using System.Threading.Tasks;
using Microsoft.Maui.Controls.PlatformConfiguration;
#nullable enable
namespace NORRATEC.Mvvm.Maui.Controls;
public class FlipView : ContentView
{
    private const uint DefaultFlipAnimationLength = 400u;
    private const uint DefaultScaleAnimationLength = 100u;
    private const int DefaultBackViewRotationY = 90;
    private const int DefaultBackViewRotateYTo = 0;
    private const int DefaultFrontViewRotationY = 360;
    private const int DefaultFrontViewRotateYTo = 270;
    public static readonly BindableProperty FrontViewProperty = BindableProperty.Create("FrontView", typeof(View), typeof(FlipView), default(View), BindingMode.Default, null, FrontViewPropertyChanged);
    public static readonly BindableProperty BackViewProperty = BindableProperty.Create("BackView", typeof(View), typeof(FlipView), default(View), BindingMode.Default, null, BackViewPropertyChanged);
    /// <summary>
    /// Each change runs IsFlippedPropertyChanged, where the new value picks the flip direction:
    /// true flips front to back, false flips back to front.
    /// </summary>
    public static readonly BindableProperty IsFlippedProperty = BindableProperty.Create("IsFlipped", typeof(bool), typeof(FlipView), false, BindingMode.TwoWay, null, IsFlippedPropertyChanged);
    /// <summary>
    /// Set to true when a flip starts and back to false at the end of either flip routine; while it
    /// is true, changes to IsFlipped start no animation.
    /// </summary>
    public static readonly BindableProperty IsAnimationRunningProperty = BindableProperty.Create("IsAnimationRunning", typeof(bool), typeof(FlipView), false, BindingMode.TwoWay, null, null);
    /// <summary>
    /// Raised only at the end of a back-to-front flip, after IsAnimationRunning has been cleared.
    /// </summary>
    public EventHandler? BackToFrontFlipped;
    private readonly Grid _contentGrid;
    private double _scaleAnimation;
    private uint _flipAnimationLength;
    private uint _scaleAnimationLength;
    public View FrontView
    {
        get
        {
            return (View)GetValue(FrontViewProperty);
        }
        set
        {
            SetValue(FrontViewProperty, value);
        }
    }
    public View BackView
    {
        get
        {
            return (View)GetValue(BackViewProperty);
        }
        set
        {
            SetValue(BackViewProperty, value);
        }
    }
    public bool IsAnimationRunning
    {
        get
        {
            return (bool)GetValue(IsAnimationRunningProperty);
        }
        set
        {
            SetValue(IsAnimationRunningProperty, value);
        }
    }
    public bool IsFlipped
    {
        get
        {
            return (bool)GetValue(IsFlippedProperty);
        }
        set
        {
            SetValue(IsFlippedProperty, value);
        }
    }
    /// <summary>
    /// Target scale for the shrink step around a flip; zero or below skips both scale steps, while
    /// for example 0.9 shrinks to 90 percent and then returns to 1.0.
    /// </summary>
    public double ScaleAnimation
    {
        get
        {
            return _scaleAnimation;
        }
        set
        {
            _scaleAnimation = value;
            OnPropertyChanged("ScaleAnimation");
        }
    }
    public uint FlipAnimationLength
    {
        get
        {
            // A uint cannot be negative, so this only catches zero, the unset value, and
            // substitutes 400 ms; each half of the flip gets half, so 400 gives two 200 ms
            // rotations.
            if (_flipAnimationLength <= 0)
            {
                return 400u;
            }
            return _flipAnimationLength;
        }
        set
        {
            _flipAnimationLength = value;
            OnPropertyChanged("FlipAnimationLength");
        }
    }
    public uint ScaleAnimationLength
    {
        get
        {
            // Zero falls back to 100 ms for each of the two scale steps.
            if (_scaleAnimationLength <= 0)
            {
                return 100u;
            }
            return _scaleAnimationLength;
        }
        set
        {
            _scaleAnimationLength = value;
            OnPropertyChanged("ScaleAnimationLength");
        }
    }
    public FlipView()
    {
        // Both faces live in this single-cell grid, stacked on top of each other.
        _contentGrid = new Grid();
        base.Content = _contentGrid;
    }
    private static void FrontViewPropertyChanged(BindableObject bindable, object oldValue, object newValue)
    {
        // Null assignments add nothing; each non-null view is appended to the grid.
        if (newValue != null)
        {
            FlipView flipView = (FlipView)bindable;
            flipView._contentGrid.Children.Add(flipView.FrontView);
        }
    }
    private static void BackViewPropertyChanged(BindableObject bindable, object oldValue, object newValue)
    {
        if (newValue != null)
        {
            FlipView flipView = (FlipView)bindable;
            // Start the back face edge-on so it is hidden; on Android it is also made transparent
            // and turned to 89 rather than 90 degrees, and the flip routines swap opacity to
            // reveal it.
            if (DeviceInfo.Platform == DevicePlatform.Android)
            {
                flipView.BackView.Opacity = 0.0;
                flipView.BackView.RotationY = 89.0;
            }
            else
            {
                flipView.BackView.RotationY = 90.0;
            }
            flipView._contentGrid.Children.Add(flipView.BackView);
        }
    }
    private static async void IsFlippedPropertyChanged(BindableObject bindable, object oldValue, object newValue)
    {
        FlipView flipView = (FlipView)bindable;
        // If a flip is still running, the new value is stored but no animation starts for it.
        if (!flipView.IsAnimationRunning)
        {
            // Set here before awaiting; each flip routine clears it when it finishes.
            flipView.IsAnimationRunning = true;
            if ((bool)newValue)
            {
                await flipView.FlipFromFrontToBackAsync();
            }
            else
            {
                await flipView.FlipFromBackToFrontAsync();
            }
        }
    }
    private async Task FlipFromFrontToBackAsync()
    {
        this.CancelAnimations();
        // Reset start angles: the front sits at 360 so turning to 270 rotates it away, and the
        // back sits edge-on at 90 (89 on Android), ready to turn to 0.
        FrontView.RotationY = 360.0;
        if (DeviceInfo.Platform == DevicePlatform.Android)
        {
            BackView.RotationY = 89.0;
        }
        else
        {
            BackView.RotationY = 90.0;
        }
        if (ScaleAnimation > 0.0)
        {
            await this.ScaleTo(ScaleAnimation, ScaleAnimationLength, Easing.Linear);
        }
        // CubicIn easing speeds the front face out; on Android the faces trade opacity once the
        // front reaches 271 degrees.
        if (DeviceInfo.Platform == DevicePlatform.Android)
        {
            await FrontView.RotateYTo(271.0, FlipAnimationLength / 2, Easing.CubicIn);
            FrontView.Opacity = 0.0;
            BackView.Opacity = 1.0;
        }
        else
        {
            await FrontView.RotateYTo(270.0, FlipAnimationLength / 2, Easing.CubicIn);
        }
        // CubicOut easing slows the back face into view; with a 400 ms length and a 0.9 scale the
        // whole flip takes 100 + 200 + 200 + 100 = 600 ms.
        await BackView.RotateYTo(0.0, FlipAnimationLength / 2, Easing.CubicOut);
        if (ScaleAnimation > 0.0)
        {
            await this.ScaleTo(1.0, ScaleAnimationLength, Easing.Linear);
        }
        IsAnimationRunning = false;
    }
    private async Task FlipFromBackToFrontAsync()
    {
        // Mirrors the front-to-back flip with the roles swapped: the back starts at 360 and turns
        // to 270 (269 on Android), and the front starts edge-on and turns to 1 degree.
        this.CancelAnimations();
        BackView.RotationY = 360.0;
        if (DeviceInfo.Platform == DevicePlatform.Android)
        {
            FrontView.RotationY = 89.0;
        }
        else
        {
            FrontView.RotationY = 90.0;
        }
        if (ScaleAnimation > 0.0)
        {
            await this.ScaleTo(ScaleAnimation, ScaleAnimationLength, Easing.Linear);
        }
        if (DeviceInfo.Platform == DevicePlatform.Android)
        {
            await BackView.RotateYTo(269.0, FlipAnimationLength / 2, Easing.CubicIn);
            BackView.Opacity = 0.0;
            FrontView.Opacity = 1.0;
        }
        else
        {
            await BackView.RotateYTo(270.0, FlipAnimationLength / 2, Easing.CubicIn);
        }
        await FrontView.RotateYTo(1.0, FlipAnimationLength / 2, Easing.CubicOut);
        if (ScaleAnimation > 0.0)
        {
            await this.ScaleTo(1.0, ScaleAnimationLength, Easing.Linear);
        }
        IsAnimationRunning = false;
        // Only this direction raises an event; a front-to-back flip finishes without one.
        if (this.BackToFrontFlipped != null)
        {
            this.BackToFrontFlipped(this, new EventArgs());
        }
    }
}
