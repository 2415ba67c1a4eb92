using System.Windows.Input;
using NORRATEC.Mvvm.Maui.Extensions;

namespace SolbeLio.Maui.CoreModule.Components.Buttons;

/// <summary>
/// Represents a pill-shaped button that may also act as a hyperlink.
/// </summary>
/// <remarks>When the button is pressed, the <see cref="HyperlinkPillButton.Command"/> is executed with the value of
/// the <see cref="HyperlinkPillButton.Hyperlink"/> property as its parameter. The button shows the
/// <see cref="HyperlinkPillButton.Text"/> next to a location icon and is dimmed while disabled.</remarks>
public partial class HyperlinkPillButton : ContentView
{
    /// <summary>
    /// Identifies the <see cref="Text"/> bindable property.
    /// </summary>
    public static readonly BindableProperty TextProperty = BindablePropertyExtensions.CreateBindableProperty<HyperlinkPillButton, string>(
        view => view.Text,
        string.Empty,
        BindingMode.OneWay);

    /// <summary>
    /// Identifies the <see cref="SidePadding"/> bindable property.
    /// </summary>
    public static readonly BindableProperty SidePaddingProperty = BindablePropertyExtensions.CreateBindableProperty<HyperlinkPillButton, double>(
        view => view.SidePadding,
        0.0d,
        BindingMode.OneWay,
        null,
        tuple => tuple.Item1.OnSidePaddingChanged(tuple.Item3));

    /// <summary>
    /// Identifies the <see cref="Command"/> bindable property.
    /// </summary>
    public static readonly BindableProperty CommandProperty = BindablePropertyExtensions.CreateBindableProperty<HyperlinkPillButton, ICommand>(
        view => view.Command,
        null,
        BindingMode.OneWay);

    /// <summary>
    /// Identifies the <see cref="Hyperlink"/> bindable property.
    /// </summary>
    public static readonly BindableProperty HyperlinkProperty = BindablePropertyExtensions.CreateBindableProperty<HyperlinkPillButton, string>(
        view => view.Hyperlink,
        null,
        BindingMode.OneWay);

    /// <summary>
    /// Gets or sets the text displayed on the button.
    /// </summary>
    public string Text
    {
        get => (string)GetValue(TextProperty);
        set => SetValue(TextProperty, value);
    }

    /// <summary>
    /// Gets or sets the padding applied to each side of the text within the button.
    /// </summary>
    public double SidePadding
    {
        get => (double)GetValue(SidePaddingProperty);
        set => SetValue(SidePaddingProperty, value);
    }

    /// <summary>
    /// Gets or sets the command to execute when the component is activated.
    /// </summary>
    public ICommand Command
    {
        // A null command is allowed because null is the default.
        get => (ICommand)GetValue(CommandProperty);
        set => SetValue(CommandProperty, value);
    }

    /// <summary>
    /// Gets or sets the hyperlink associated with this component.
    /// </summary>
    public string Hyperlink
    {
        // Passed unchanged as the command parameter by the pressed behavior in the XAML. The
        // default is null, so the command must accept a null parameter.
        get => (string)GetValue(HyperlinkProperty);
        set => SetValue(HyperlinkProperty, value);
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="HyperlinkPillButton"/> class.
    /// </summary>
    public HyperlinkPillButton()
    {
        // Loads the XAML. TextLabel is assigned here, and the padding callback relies on it.
        InitializeComponent();
    }

    /// <summary>
    /// Called by the SidePaddingProperty change callback with the new value. The default of 0 does
    /// not change, so this runs only after SidePadding is set to a different value.
    /// </summary>
    private void OnSidePaddingChanged(double newValue)
    {
        // Only the left and right padding change; the current top and bottom are carried over so
        // that a SidePadding change never resets vertical padding set by the label's style. A
        // value of 12 becomes a Thickness of 12 on the left and right, with top and bottom
        // unchanged.
        TextLabel.Padding = new Thickness(
            newValue,
            TextLabel.Padding.Top,
            newValue,
            TextLabel.Padding.Bottom);
    }
}
