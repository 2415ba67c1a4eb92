/*
 * Declares three bindable values for the tile's markup, a decimal balance, optional in-play text
 * and an eye-icon flag; nothing here reacts to their changes, so updates reach the view only
 * through bindings on these properties.
 */
using NORRATEC.Mvvm.Maui.Extensions;

namespace SolbeLio.Maui.CoreModule.Components.Wallet;

/// <summary>
/// The member's wallet while in game: its balance, with the eye icon beside it where asked, and
/// what is currently in play.
/// </summary>
public partial class WalletInGameTile : ContentView
{
    /// <summary>
    /// No change callback is passed for any of the three properties.
    /// </summary>
    public static readonly BindableProperty BalanceProperty = BindablePropertyExtensions.CreateBindableProperty<WalletInGameTile, decimal>(view => view.Balance);

    public static readonly BindableProperty CurrentInPlayProperty = BindablePropertyExtensions.CreateBindableProperty<WalletInGameTile, string?>(view => view.CurrentInPlay);

    public static readonly BindableProperty IsEyeIconVisibleProperty = BindablePropertyExtensions.CreateBindableProperty<WalletInGameTile, bool>(view => view.IsEyeIconVisible);

    public decimal Balance
    {
        // The cast unboxes, so the stored value must be a decimal; an int or double here throws
        // InvalidCastException.
        get => (decimal)GetValue(BalanceProperty);
        set => SetValue(BalanceProperty, value);
    }

    public string? CurrentInPlay
    {
        get => (string?)GetValue(CurrentInPlayProperty);
        set => SetValue(CurrentInPlayProperty, value);
    }

    public bool IsEyeIconVisible
    {
        get => (bool)GetValue(IsEyeIconVisibleProperty);
        set => SetValue(IsEyeIconVisibleProperty, value);
    }

    public WalletInGameTile()
    {
        InitializeComponent();
    }
}
