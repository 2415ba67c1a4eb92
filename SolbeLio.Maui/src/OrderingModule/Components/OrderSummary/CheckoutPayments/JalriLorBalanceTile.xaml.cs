using System.Windows.Input;
using NORRATEC.Mvvm.Maui.Extensions;
using SolbeLio.CoreModule.Models;

namespace SolbeLio.Maui.OrderingModule.Components.OrderSummary.CheckoutPayments;

/// <summary>
/// Represents a tile showing JalriLor Balance indicator using a slider for visualizing the balance with a balance amount displayed below
/// with information about a top-up option if there is a small balance in the account.
/// </summary>
public partial class JalriLorBalanceTile
{
    /// <summary>
    /// Initializes a new instance of the <see cref="JalriLorBalanceTile" /> class.
    /// </summary>
    public JalriLorBalanceTile()
    {
        // Must run first: the XAML sets the grid's binding context to this tile, so every inner
        // binding reads the properties below rather than the page's view model.
        InitializeComponent();
    }

    /// <summary>
    /// Identifies the <see cref="JalriLorBalance" /> bindable property.
    /// </summary>
    public static readonly BindableProperty JalriLorBalanceProperty = BindablePropertyExtensions.CreateBindableProperty<JalriLorBalanceTile, SolbeLioMemberWalletBalance?>(
        view => view.JalriLorBalance,
        default,
        BindingMode.OneWay);

    /// <summary>
    /// Identifies the <see cref="Command" /> bindable property.
    /// </summary>
    public static readonly BindableProperty CommandProperty = BindablePropertyExtensions.CreateBindableProperty<JalriLorBalanceTile, ICommand?>(
        view => view.Command,
        default,
        BindingMode.OneWay);

    /// <summary>
    /// Identifies the <see cref="IsJalriLorPaymentSelected" /> bindable property.
    /// </summary>
    public static readonly BindableProperty IsJalriLorPaymentSelectedProperty = BindablePropertyExtensions.CreateTwoWayBindableProperty<JalriLorBalanceTile, bool>(
        host => host.IsJalriLorPaymentSelected,
        false);

    /// <summary>
    /// Identifies the <see cref="IsPayByJalriLorEnabled" /> bindable property.
    /// </summary>
    public static readonly BindableProperty IsPayByJalriLorEnabledProperty = BindablePropertyExtensions.CreateTwoWayBindableProperty<JalriLorBalanceTile, bool>(
        host => host.IsPayByJalriLorEnabled,
        false);

    /// <summary>
    /// Identifies the <see cref="IsTopUpAvailable" /> bindable property.
    /// </summary>
    public static readonly BindableProperty IsTopUpAvailableProperty = BindablePropertyExtensions.CreateBindableProperty<JalriLorBalanceTile, bool>(
        view => view.IsTopUpAvailable,
        defaultBindingMode: BindingMode.OneWay);

    /// <summary>
    /// Gets or sets the JalriLor meta data.
    /// </summary>
    public SolbeLioMemberWalletBalance? JalriLorBalance
    {
        // Null until a balance is bound; the slider and the "Your balance" text then bind through
        // a null source and fall back to their defaults.
        get => (SolbeLioMemberWalletBalance?)GetValue(JalriLorBalanceProperty);
        // The slider shows this balance on a fixed 0 to 50 scale with whole steps only, so a
        // balance above 50 pins the thumb at the end.
        set => SetValue(JalriLorBalanceProperty, value);
    }

    /// <summary>
    /// Gets or sets the command to execute when the top-up option is tapped.
    /// </summary>
    public ICommand? Command
    {
        // The top-up text fires this on tap only while IsTopUpAvailable is true; a null command
        // makes the tap do nothing.
        get => (ICommand?)GetValue(CommandProperty);
        set => SetValue(CommandProperty, value);
    }

    /// <summary>
    /// Gets or sets a value indicating whether JalriLor is selected as a payment method.
    /// </summary>
    public bool IsJalriLorPaymentSelected
    {
        // Two-way, so the host learns the selection; the XAML also picks the wallet icon from this
        // flag.
        get => (bool)GetValue(IsJalriLorPaymentSelectedProperty);
        set => SetValue(IsJalriLorPaymentSelectedProperty, value);
    }

    /// <summary>
    /// Gets or sets a value indicating whether JalriLor payment cold-start has met the required conditions for being enabled.
    /// </summary>
    public bool IsPayByJalriLorEnabled
    {
        // Not used directly as the slider's enabled state: it first passes through the
        // order-confirmation input binding.
        get => (bool)GetValue(IsPayByJalriLorEnabledProperty);
        set => SetValue(IsPayByJalriLorEnabledProperty, value);
    }

    /// <summary>
    /// Gets or sets a value indicating whether the top-up option is available.
    /// </summary>
    public bool IsTopUpAvailable
    {
        // Drives both the tap gesture and the visibility of the top-up span, so the link is never
        // shown without being tappable.
        get => (bool)GetValue(IsTopUpAvailableProperty);
        set => SetValue(IsTopUpAvailableProperty, value);
    }
}
