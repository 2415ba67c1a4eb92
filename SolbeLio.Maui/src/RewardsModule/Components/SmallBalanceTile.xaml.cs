using NORRATEC.Mvvm.Maui.Extensions;
using SolbeLio.CoreModule.Models;

namespace SolbeLio.Maui.RewardsModule.Components;

/// <summary>
/// The member's balance beside the small rewards status: the points balance, or the discount
/// dollars with their redemption rate once the host sets DiscountDollars.
/// </summary>
public partial class SmallBalanceTile : ContentView
{
    public static readonly BindableProperty BalanceProperty = BindablePropertyExtensions.CreateBindableProperty<SmallBalanceTile, decimal>(view => view.Balance);

    public static readonly BindableProperty DiscountDollarsProperty = BindablePropertyExtensions.CreateBindableProperty<SmallBalanceTile, SolbeLioMemberDiscountDollars?>(view => view.DiscountDollars);

    public decimal Balance
    {
        get => (decimal)GetValue(BalanceProperty);
        set => SetValue(BalanceProperty, value);
    }

    public SolbeLioMemberDiscountDollars? DiscountDollars
    {
        get => (SolbeLioMemberDiscountDollars?)GetValue(DiscountDollarsProperty);
        set => SetValue(DiscountDollarsProperty, value);
    }

    public SmallBalanceTile()
    {
        InitializeComponent();
    }
}
