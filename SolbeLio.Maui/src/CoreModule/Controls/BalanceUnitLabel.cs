using NORRATEC.Mvvm.Maui.Extensions;
using SolbeLio.CoreModule.Enums;
using SolbeLio.CoreModule.Resources;

namespace SolbeLio.Maui.CoreModule.Controls;

/// <summary>
/// The unit under a balance: the points text while the balance shows points, nothing while it shows
/// money (the price format carries the currency).
/// </summary>
public class BalanceUnitLabel : Label
{
    public static readonly BindableProperty BalanceProperty = BindablePropertyExtensions.CreateBindableProperty<BalanceUnitLabel, decimal>(
        view => view.Balance);

    public static readonly BindableProperty DisplayModeProperty = BindablePropertyExtensions.CreateBindableProperty<BalanceUnitLabel, BalanceDisplayMode>(
        view => view.DisplayMode,
        propertyChanged: tuple => tuple.View.UpdateText());

    public decimal Balance
    {
        get => (decimal)GetValue(BalanceProperty);
        set => SetValue(BalanceProperty, value);
    }

    public BalanceDisplayMode DisplayMode
    {
        get => (BalanceDisplayMode)GetValue(DisplayModeProperty);
        set => SetValue(DisplayModeProperty, value);
    }

    public BalanceUnitLabel()
    {
        UpdateText();
    }

    private void UpdateText()
    {
        Text = DisplayMode == BalanceDisplayMode.Points ? TextResources.SmallBalanceTilePointsText : string.Empty;
    }
}
