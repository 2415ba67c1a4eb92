/*
 * Formats Balance into the label's own Text with one of two resource format strings. A change to
 * either Balance or DisplayMode reruns UpdateText, which recomputes the text from both current
 * values.
 */
using NORRATEC.Mvvm.Maui.Extensions;
using SolbeLio.CoreModule.Enums;
using SolbeLio.CoreModule.Resources;

namespace SolbeLio.Maui.CoreModule.Controls;

/// <summary>
/// Shows a balance as points or as money, as the member's balance display mode says.
/// </summary>
public class BalanceLabel : Label
{
    public static readonly BindableProperty BalanceProperty = BindablePropertyExtensions.CreateBindableProperty<BalanceLabel, decimal>(
        view => view.Balance,
        propertyChanged: tuple => tuple.View.UpdateText());

    public static readonly BindableProperty DisplayModeProperty = BindablePropertyExtensions.CreateBindableProperty<BalanceLabel, BalanceDisplayMode>(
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

    public BalanceLabel()
    {
        // A property left at its default raises no callback, so this call gives the initial text
        // for the default balance and display mode.
        UpdateText();
    }

    private void UpdateText()
    {
        // Only Currency picks the price format; every other display mode falls back to the points
        // format.
        var format = DisplayMode == BalanceDisplayMode.Currency ? TextResources.PriceFormattedText : TextResources.PointsFormattedText;
        // Balance is passed as the single format argument, so each resource string decides how the
        // number is written.
        Text = string.Format(format, Balance);
    }
}
