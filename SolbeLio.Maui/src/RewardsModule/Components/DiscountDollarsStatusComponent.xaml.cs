/*
 * Shows a member's discount-dollar accrual as progress on the bar named ProgressBar. The bar
 * updates whenever the bindable DiscountDollars property changes, through
 * OnDiscountDollarsChanged. ButtonCommand is only stored for the markup to bind.
 */
using NORRATEC.Mvvm.Maui.Extensions;
using System.Windows.Input;
using SolbeLio.CoreModule.Models;
using SolbeLio.Maui.CoreModule.Components.Cards;
using SolbeLio.Maui.CoreModule.Extensions;

namespace SolbeLio.Maui.RewardsModule.Components;

public partial class DiscountDollarsStatusComponent : ContentView
{
    /// <summary>
    /// A one-way bindable property whose change callback receives a tuple. The tuple's first item
    /// is this view, and its third item is passed to OnDiscountDollarsChanged.
    /// </summary>
    public static readonly BindableProperty DiscountDollarsProperty =
        BindablePropertyExtensions.CreateBindableProperty<DiscountDollarsStatusComponent, SolbeLioMemberDiscountDollars?>(
            view => view.DiscountDollars,
            default!,
            BindingMode.OneWay,
            propertyChanged: tuple => tuple.Item1.OnDiscountDollarsChanged(tuple.Item3));

    public static readonly BindableProperty ButtonCommandProperty =
        BindablePropertyExtensions.CreateBindableProperty<DiscountDollarsStatusComponent, ICommand?>(
            view => view.ButtonCommand,
            default!,
            BindingMode.OneWay);

    public SolbeLioMemberDiscountDollars? DiscountDollars
    {
        get => (SolbeLioMemberDiscountDollars?)GetValue(DiscountDollarsProperty);
        set => SetValue(DiscountDollarsProperty, value);
    }

    public ICommand? ButtonCommand
    {
        get => (ICommand?)GetValue(ButtonCommandProperty);
        set => SetValue(ButtonCommandProperty, value);
    }

    public DiscountDollarsStatusComponent()
    {
        InitializeComponent();
    }

    private void OnDiscountDollarsChanged(SolbeLioMemberDiscountDollars? discountDollars)
    {
        // A null value or missing AccrualInfo returns early, so the bar keeps the progress it last
        // showed.
        if (discountDollars is null)
            return;

        var accrual = discountDollars.AccrualInfo;

        if (accrual is null)
            return;

        // When RequiredPoints is zero, the bar shows empty instead of dividing by zero.
        ProgressBar.Progress = accrual.RequiredPoints == 0 ? 0 : (double)(accrual.Points / accrual.RequiredPoints);
    }
}
