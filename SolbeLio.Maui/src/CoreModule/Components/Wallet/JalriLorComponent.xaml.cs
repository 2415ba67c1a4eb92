/*
 * Holds the values and commands of the member's stored-value account card as bindable properties.
 * All of them are created through BindablePropertyExtensions from a lambda that names the
 * property, and none registers a change callback here. Whatever displays a value does so by
 * binding to it, so setting a property only stores the value and raises its change. The
 * constructor only builds the view through InitializeComponent.
 */
using System.Windows.Input;
using SolbeLio.CoreModule.Enums;
using NORRATEC.Mvvm.Maui.Extensions;

namespace SolbeLio.Maui.CoreModule.Components.Wallet;

/// <summary>
/// The member's stored-value account: name, card number and barcode, the balance, and the top-up
/// and add-gift-card actions (top-up only where paying by card is available).
/// </summary>
public partial class JalriLorComponent : ContentView
{
    /// <summary>
    /// The balance is kept as a decimal, so a money amount is not rounded the way a binary
    /// floating-point value could be.
    /// </summary>
    public static readonly BindableProperty BalanceProperty = BindablePropertyExtensions.CreateBindableProperty<JalriLorComponent, decimal>(view => view.Balance);

    /// <summary>
    /// Unlike the other properties, this one is given an explicit default, Barcode, which applies
    /// until a format is bound or set.
    /// </summary>
    public static readonly BindableProperty BarcodeFormatProperty = BindablePropertyExtensions.CreateBindableProperty<JalriLorComponent, MemberBarcodeFormat>(view => view.BarcodeFormat, MemberBarcodeFormat.Barcode);

    /// <summary>
    /// Nullable, like both name properties, so a member without a card number or name can still be
    /// bound.
    /// </summary>
    public static readonly BindableProperty CardNumberProperty = BindablePropertyExtensions.CreateBindableProperty<JalriLorComponent, string?>(view => view.CardNumber);

    /// <summary>
    /// A plain flag with no callback; its only effect comes through whatever binds to it.
    /// </summary>
    public static readonly BindableProperty IsTopUpAvailableProperty = BindablePropertyExtensions.CreateBindableProperty<JalriLorComponent, bool>(view => view.IsTopUpAvailable);

    public static readonly BindableProperty MemberNameProperty = BindablePropertyExtensions.CreateBindableProperty<JalriLorComponent, string?>(view => view.MemberName);

    public static readonly BindableProperty MemberLastNameProperty = BindablePropertyExtensions.CreateBindableProperty<JalriLorComponent, string?>(view => view.MemberLastName);

    /// <summary>
    /// Both commands are nullable and have no parameter defined here, so whatever binds them
    /// decides what each one runs with.
    /// </summary>
    public static readonly BindableProperty AddGiftCardCommandProperty = BindablePropertyExtensions.CreateBindableProperty<JalriLorComponent, ICommand?>(view => view.AddGiftCardCommand);

    public static readonly BindableProperty TopUpCommandProperty = BindablePropertyExtensions.CreateBindableProperty<JalriLorComponent, ICommand?>(view => view.TopUpCommand);

    public decimal Balance
    {
        get => (decimal)GetValue(BalanceProperty);
        set => SetValue(BalanceProperty, value);
    }

    public MemberBarcodeFormat BarcodeFormat
    {
        get => (MemberBarcodeFormat)GetValue(BarcodeFormatProperty);
        set => SetValue(BarcodeFormatProperty, value);
    }

    public string? CardNumber
    {
        get => (string?)GetValue(CardNumberProperty);
        set => SetValue(CardNumberProperty, value);
    }

    public bool IsTopUpAvailable
    {
        get => (bool)GetValue(IsTopUpAvailableProperty);
        set => SetValue(IsTopUpAvailableProperty, value);
    }

    public string? MemberName
    {
        get => (string?)GetValue(MemberNameProperty);
        set => SetValue(MemberNameProperty, value);
    }

    public string? MemberLastName
    {
        get => (string?)GetValue(MemberLastNameProperty);
        set => SetValue(MemberLastNameProperty, value);
    }

    public ICommand? AddGiftCardCommand
    {
        get => (ICommand?)GetValue(AddGiftCardCommandProperty);
        set => SetValue(AddGiftCardCommandProperty, value);
    }

    public ICommand? TopUpCommand
    {
        get => (ICommand?)GetValue(TopUpCommandProperty);
        set => SetValue(TopUpCommandProperty, value);
    }

    /// <summary>
    /// InitializeComponent builds the markup-defined parts; this class adds no logic beyond it.
    /// </summary>
    public JalriLorComponent()
    {
        InitializeComponent();
    }
}
