// Stand-in for Syncfusion.Maui.Buttons: an on/off switch.
namespace Syncfusion.Maui.Buttons;

/// <summary>
/// A tap while enabled turns it on when it is off or undecided, and off when it is on; IsOn binds
/// two-way by default. The visual state is "On", "Off" or, with IsOn null, "Indeterminate", so a
/// style can set SwitchSettings per state. IsOn is null only where AllowIndeterminateState lets it be.
/// </summary>
public class SfSwitch : ContentView
{
    public static readonly BindableProperty IsOnProperty =
        BindableProperty.Create(nameof(IsOn), typeof(bool?), typeof(SfSwitch), false, BindingMode.TwoWay,
            coerceValue: (bindable, value) => value is null && !((SfSwitch)bindable).AllowIndeterminateState ? false : value,
            propertyChanged: (bindable, _, _) => ((SfSwitch)bindable).ChangeVisualState());

    public static readonly BindableProperty AllowIndeterminateStateProperty =
        BindableProperty.Create(nameof(AllowIndeterminateState), typeof(bool), typeof(SfSwitch), false);

    public static readonly BindableProperty SwitchSettingsProperty =
        BindableProperty.Create(nameof(SwitchSettings), typeof(SwitchSettings), typeof(SfSwitch));

    public SfSwitch()
    {
        var tap = new TapGestureRecognizer();
        tap.Tapped += (_, _) =>
        {
            if (IsEnabled)
            {
                IsOn = IsOn != true;
            }
        };
        GestureRecognizers.Add(tap);
    }

    public bool? IsOn
    {
        get => (bool?)GetValue(IsOnProperty);
        set => SetValue(IsOnProperty, value);
    }

    public bool AllowIndeterminateState
    {
        get => (bool)GetValue(AllowIndeterminateStateProperty);
        set => SetValue(AllowIndeterminateStateProperty, value);
    }

    public SwitchSettings? SwitchSettings
    {
        get => (SwitchSettings?)GetValue(SwitchSettingsProperty);
        set => SetValue(SwitchSettingsProperty, value);
    }

    protected override void ChangeVisualState()
    {
        base.ChangeVisualState();
        VisualStateManager.GoToState(this, IsOn switch
        {
            true => "On",
            false => "Off",
            null => "Indeterminate"
        });
    }
}
