/*
 * Bindable properties through which a home-page wallet view takes its decimal balance, an optional
 * in-play text and a WalletComponentState; InitializeComponent builds the visuals from the XAML.
 */
using NORRATEC.Mvvm.Maui.Extensions;
using SolbeLio.HomeModule.Enums;

namespace SolbeLio.Maui.HomeModule.Components.Dashboard;

/// <summary>
/// The member's wallet on the home page: its balance and the state icon; while in game, also what
/// is currently in play.
/// </summary>
public partial class WalletComponent : ContentView
{
    public static readonly BindableProperty BalanceProperty = BindablePropertyExtensions.CreateBindableProperty<WalletComponent, decimal>(view => view.Balance);

    public static readonly BindableProperty CurrentInPlayProperty = BindablePropertyExtensions.CreateBindableProperty<WalletComponent, string?>(view => view.CurrentInPlay);

    /// <summary>
    /// None of the three properties has a change callback, so this class runs no code when a value
    /// changes; any reaction comes from bindings to them.
    /// </summary>
    public static readonly BindableProperty StateProperty = BindablePropertyExtensions.CreateBindableProperty<WalletComponent, WalletComponentState>(view => view.State);

    public decimal Balance
    {
        get => (decimal)GetValue(BalanceProperty);
        set => SetValue(BalanceProperty, value);
    }

    public string? CurrentInPlay
    {
        get => (string?)GetValue(CurrentInPlayProperty);
        set => SetValue(CurrentInPlayProperty, value);
    }

    public WalletComponentState State
    {
        get => (WalletComponentState)GetValue(StateProperty);
        set => SetValue(StateProperty, value);
    }

    public WalletComponent()
    {
        InitializeComponent();
    }
}
