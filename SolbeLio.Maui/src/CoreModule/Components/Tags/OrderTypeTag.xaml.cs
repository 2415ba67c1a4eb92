/*
 * A content view that shows a bindable text value through its XAML layout and, on iOS only,
 * invalidates its measurement on each measure pass before using the base size.
 */
using NORRATEC.Mvvm.Maui.Extensions;

namespace SolbeLio.Maui.CoreModule.Components.Tags;

public partial class OrderTypeTag : ContentView
{
    /// <summary>
    /// Defaults to an empty string and flows one way from the binding source.
    /// </summary>
    public static readonly BindableProperty TextProperty = BindablePropertyExtensions.CreateBindableProperty<OrderTypeTag, string>(nameof(Text), string.Empty, BindingMode.OneWay);

    public string? Text
    {
        get => (string)GetValue(TextProperty);
        set => SetValue(TextProperty, value);
    }

    protected override Size MeasureOverride(double widthConstraint, double heightConstraint)
    {
        if (DeviceInfo.Platform == DevicePlatform.iOS)
        {
            // Other platforms skip this and use the base measurement unchanged.
            InvalidateMeasure();
        }
        return base.MeasureOverride(widthConstraint, heightConstraint);
    }

    public OrderTypeTag()
	{
		InitializeComponent();
    }
}
