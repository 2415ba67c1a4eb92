/*
 * Builds the address and timing text shown for delivery and pickup orders. FormatAddressByCountry
 * picks one of four private layouts by exact country name, each placing unit, building and street
 * in that country's order, then adds the city. The shared AppendWithSeparator extension writes a
 * separator only between parts that are present, so missing parts leave no stray commas or
 * slashes. The two time methods fill localized resource templates with minutes, hours or a date.
 */
using System;
using SolbeLio.CoreModule.Resources;
using MITAREL.Agnostics.Abstractions.Helpers;

namespace SolbeLio.CoreModule.Helpers;

public static class DeliveryHelper
{
    // Separators
    private const string CommaSeparator = ", ";
    private const string SpaceSeparator = " ";
    private const string SlashSeparator = "/";
    /// <summary>
    /// Country must match exactly, case included; any other name, or null, uses the default layout.
    /// Example for Australia with unit "3", building "12", street "Main St" and city "Sydney":
    /// "3/12 Main St, Sydney".
    /// </summary>
    public static string FormatAddressByCountry(string country, string building, string unit, string street, string? city = null)
    {
        var formattedAddress = country switch
        {
            "Australia" => ToAustraliaFormat(building, unit, street),
            "New Zealand" => ToNewZealandFormat(building, unit, street),
            "United States" => ToUnitedStatesFormat(building, unit, street),
            _ => ToDefaultFormat(building, unit, street)
        };

        // Blank or whitespace cities are skipped; if no other part was present the city stands
        // alone with no leading comma.
        if (!string.IsNullOrWhiteSpace(city))
        {
            formattedAddress.AppendWithSeparator(city, CommaSeparator);
        }

        return formattedAddress.ToString();
    }

    /// <summary>
    /// Takes minutes: null yields an empty string, values under 60 (zero and negatives included)
    /// use the minutes template, and the rest use the hours template.
    /// </summary>
    public static string GetEstimatedDeliveryTimeText(int? estimatedDeliveryTime)
    {
        string estimatedDeliveryTimeText;
        if (estimatedDeliveryTime == null)
        {
            estimatedDeliveryTimeText = string.Empty;
        }
        else if (estimatedDeliveryTime < 60)
        {
            estimatedDeliveryTimeText = string.Format(TextResources.CheckoutPopupAsapDeliveryInMinutesText, estimatedDeliveryTime);
        }
        else
        {
            // Integer division and remainder split the minutes, e.g. 135 fills the hours template
            // with 2 and 15.
            estimatedDeliveryTimeText = string.Format(
                TextResources.CheckoutPopupAsapDeliveryInHoursText,
                estimatedDeliveryTime / 60,
                estimatedDeliveryTime % 60);
        }

        return estimatedDeliveryTimeText;
    }

    /// <summary>
    /// A date after today picks the days-ahead template with the formatted date and time in upper
    /// case; today or an earlier date picks the same-day template.
    /// </summary>
    public static string FormatSelectedPickupDate(DateTime selectedPickupDate, bool isDelivery) => selectedPickupDate.Date > DateTimeProvider.Today.Date
        ? string.Format(
            isDelivery
                ? TextResources.CheckoutPopupDeliveryNextDaysText
                : TextResources.CheckoutPopupPickUpNextDaysText,
            string.Format(TextResources.DateWithTimeText, selectedPickupDate).ToUpper())
        : string.Format(
            isDelivery
                ? TextResources.CheckoutPopupDeliveryText
                : TextResources.CheckoutPopupPickUpTimeLabelText,
            DateTimeProvider.Today.AddTicks(selectedPickupDate.Ticks));

    // Helper methods for different formats
    private static System.Text.StringBuilder ToAustraliaFormat(string building, string unit, string street)
    {
        // Australian layout puts unit, slash, building, then street: "3/12 Main St".
        var formattedAddress = new System.Text.StringBuilder();
        if (!string.IsNullOrEmpty(unit))
        {
            formattedAddress.Append(unit);
        }

        if (!string.IsNullOrEmpty(building))
        {
            formattedAddress.AppendWithSeparator(building, SlashSeparator);
        }

        if (!string.IsNullOrEmpty(street))
        {
            formattedAddress.AppendWithSeparator(street, SpaceSeparator);
        }

        return formattedAddress;
    }

    private static System.Text.StringBuilder ToNewZealandFormat(string building, string unit, string street)
    {
        // New Zealand layout separates unit and building with a comma: "3, 12 Main St".
        var formattedAddress = new System.Text.StringBuilder();
        if (!string.IsNullOrEmpty(unit))
        {
            formattedAddress.Append(unit);
        }

        if (!string.IsNullOrEmpty(building))
        {
            formattedAddress.AppendWithSeparator(building, CommaSeparator);
        }

        if (!string.IsNullOrEmpty(street))
        {
            formattedAddress.AppendWithSeparator(street, SpaceSeparator);
        }

        return formattedAddress;
    }

    private static System.Text.StringBuilder ToUnitedStatesFormat(string building, string unit, string street)
    {
        // US layout puts the unit last: "12 Main St Apt 3"; with no building or street the result
        // is just "Apt 3".
        var formattedAddress = new System.Text.StringBuilder();
        if (!string.IsNullOrEmpty(building))
        {
            formattedAddress.Append(building);
        }

        if (!string.IsNullOrEmpty(street))
        {
            formattedAddress.AppendWithSeparator(street, SpaceSeparator);
        }

        if (!string.IsNullOrEmpty(unit))
        {
            // Appends "Apt " and then the unit, so the trailing space in "Apt " sits between the
            // word and the number.
            formattedAddress.AppendWithSeparator("Apt ", SpaceSeparator).Append(unit);
        }

        return formattedAddress;
    }

    private static System.Text.StringBuilder ToDefaultFormat(string building, string unit, string street)
    {
        // Default layout puts building before unit: "12/3 Main St".
        var formattedAddress = new System.Text.StringBuilder();
        if (!string.IsNullOrEmpty(building))
        {
            formattedAddress.Append(building);
        }

        if (!string.IsNullOrEmpty(unit))
        {
            formattedAddress.AppendWithSeparator(unit, SlashSeparator);
        }

        if (!string.IsNullOrEmpty(street))
        {
            formattedAddress.AppendWithSeparator(street, SpaceSeparator);
        }

        return formattedAddress;
    }

    /// <summary>
    /// Skipping the separator on an empty builder lets each layout start with whichever part comes
    /// first, e.g. Australia with no unit gives "12 Main St".
    /// </summary>
    private static System.Text.StringBuilder AppendWithSeparator(this System.Text.StringBuilder builder, string value, string separator)
    {
        if (builder.Length > 0)
        {
            builder.Append(separator); // Append separator only if there's already content
        }

        builder.Append(value);
        return builder;
    }
}
