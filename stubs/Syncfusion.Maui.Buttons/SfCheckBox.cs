// Stand-in for Syncfusion.Maui.Buttons: a check box.
namespace Syncfusion.Maui.Buttons;

/// <summary>
/// A tap while enabled checks it when it is unchecked and unchecks it when it is checked;
/// IsChecked binds two-way by default.
/// </summary>
public class SfCheckBox : ContentView
{
    public static readonly BindableProperty IsCheckedProperty =
        BindableProperty.Create(nameof(IsChecked), typeof(bool?), typeof(SfCheckBox), false, BindingMode.TwoWay);

    public SfCheckBox()
    {
        var tap = new TapGestureRecognizer();
        tap.Tapped += (_, _) =>
        {
            if (IsEnabled)
            {
                IsChecked = IsChecked != true;
            }
        };
        GestureRecognizers.Add(tap);
    }

    public bool? IsChecked
    {
        get => (bool?)GetValue(IsCheckedProperty);
        set => SetValue(IsCheckedProperty, value);
    }
}
