/*
 * Exposes what the tile shows as bindable properties: a decimal balance, the display mode that
 * picks how that balance is read, and an optional discount-dollars model.
 */
using NORRATEC.Mvvm.Maui.Extensions;
using SolbeLio.CoreModule.Enums;
using SolbeLio.CoreModule.Models;

namespace SolbeLio.Maui.ProfileModule.Components;

/// <summary>
/// The member's points or account balance as the display mode says; the discount dollars with
/// their redemption rate instead, once the host sets DiscountDollars.
/// </summary>
public partial class MemberPointsTile : ContentView
{
    public static readonly BindableProperty BalanceProperty = BindablePropertyExtensions.CreateBindableProperty<MemberPointsTile, decimal>(view => view.Balance);

    public static readonly BindableProperty BalanceDisplayModeProperty = BindablePropertyExtensions.CreateBindableProperty<MemberPointsTile, BalanceDisplayMode>(view => view.BalanceDisplayMode);

    /// <summary>
    /// Declared nullable, so setting it back to null is a valid value.
    /// </summary>
    public static readonly BindableProperty DiscountDollarsProperty = BindablePropertyExtensions.CreateBindableProperty<MemberPointsTile, SolbeLioMemberDiscountDollars?>(view => view.DiscountDollars);

    public decimal Balance
    {
        // Unboxes straight to decimal, so the stored value must be a decimal; a boxed int would
        // fail this cast.
        get => (decimal)GetValue(BalanceProperty);
        set => SetValue(BalanceProperty, value);
    }

    public BalanceDisplayMode BalanceDisplayMode
    {
        get => (BalanceDisplayMode)GetValue(BalanceDisplayModeProperty);
        set => SetValue(BalanceDisplayModeProperty, value);
    }

    public SolbeLioMemberDiscountDollars? DiscountDollars
    {
        get => (SolbeLioMemberDiscountDollars?)GetValue(DiscountDollarsProperty);
        set => SetValue(DiscountDollarsProperty, value);
    }

    public MemberPointsTile()
    {
        InitializeComponent();
    }
}
