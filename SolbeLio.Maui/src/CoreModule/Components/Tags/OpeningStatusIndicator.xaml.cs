/*
 * Shows a location's opening status as a formatted message in OpeningStatusText and a color on
 * StatusIndicator. A change to either bindable property, OpeningHours or LocationStatus, calls
 * RefreshOpeningStatusText, so the view updates whichever is set last. The status picks the
 * message template and color, and whether the closing or opening time fills the message.
 */
using BusinessLogic.Interfaces.Enums;
using BusinessLogic.Interfaces.Models;
using NORRATEC.Mvvm.Maui.Extensions;
using SolbeLio.CoreModule.Resources;
using SolbeLio.Maui.CoreModule.Toolbox;

namespace SolbeLio.Maui.CoreModule.Components.Tags;

public partial class OpeningStatusIndicator
{
    /// <summary>
    /// Setting this to null leaves the last shown text and color in place, because the refresh
    /// returns early.
    /// </summary>
    public static readonly BindableProperty OpeningHoursProperty =
        BindablePropertyExtensions.CreateBindableProperty<OpeningStatusIndicator, NorratecOpeningHoursModel?>(
            propertyName: nameof(OpeningHours),
            defaultValue: null,
            propertyChanged: tuple =>
            {
                tuple.View.RefreshOpeningStatusText();
            });

    public NorratecOpeningHoursModel? OpeningHours
    {
        get => (NorratecOpeningHoursModel?)GetValue(OpeningHoursProperty);
        set => SetValue(OpeningHoursProperty, value);
    }

    /// <summary>
    /// Defaults to Closed, so setting only OpeningHours shows the Closed message with the opening
    /// time.
    /// </summary>
    public static readonly BindableProperty LocationStatusProperty =
        BindablePropertyExtensions.CreateBindableProperty<OpeningStatusIndicator, LocationStatus>(
            propertyName: nameof(LocationStatus),
            defaultValue: LocationStatus.Closed,
            propertyChanged: tuple =>
            {
                tuple.View.RefreshOpeningStatusText();
            });

    public LocationStatus LocationStatus
    {
        get => (LocationStatus)GetValue(LocationStatusProperty);
        set => SetValue(LocationStatusProperty, value);
    }


    public OpeningStatusIndicator()
    {
        InitializeComponent();
    }

    private void RefreshOpeningStatusText()
    {
        // Without hours there is no time to format, so nothing is shown until they are bound.
        if (OpeningHours is null)
        {
            return;
        }

        switch (LocationStatus)
        {
            case LocationStatus.Open:
                OpeningStatusText.Text = string.Format(TextResources.OpeningStatusIndicatorOpeningText, ConvertDateTimeToString(OpeningHours.ClosingTime));
                StatusIndicator.Color = Styles.OpeningStatusIndicator.OpenColor;
                break;
            case LocationStatus.ClosingSoon:
                OpeningStatusText.Text = string.Format(TextResources.OpeningStatusIndicatorClosingSoonText, ConvertDateTimeToString(OpeningHours.ClosingTime));
                StatusIndicator.Color = Styles.OpeningStatusIndicator.ClosingSoonColor;
                break;
            case LocationStatus.Closed:
                // Both Closed and OrderingNotAvailable show the opening time with ClosedColor;
                // only their message templates differ.
                OpeningStatusText.Text = string.Format(TextResources.OpeningStatusIndicatorClosingText, ConvertDateTimeToString(OpeningHours.OpeningTime));
                StatusIndicator.Color = Styles.OpeningStatusIndicator.ClosedColor;
                break;
            case LocationStatus.OrderingNotAvailable:
                OpeningStatusText.Text = string.Format(TextResources.OpeningStatusIndicatorOrderingNotAvailableText, ConvertDateTimeToString(OpeningHours.OpeningTime));
                StatusIndicator.Color = Styles.OpeningStatusIndicator.ClosedColor;
                break;
            default:
                // Reached only for enum values outside the four listed members.
                throw new ArgumentOutOfRangeException(nameof(LocationStatus), LocationStatus, null);
        }
    }

    /// <summary>
    /// Drops minutes on the hour and lowercases the result, so 9:00 PM becomes "9pm" and 9:30 PM
    /// becomes "9:30pm" where the culture's designators are AM and PM.
    /// </summary>
    private static string ConvertDateTimeToString(DateTime time) =>
        time.Minute == 0
            ? $"{time:htt}".ToLower()
            : $"{time:h:mmtt}".ToLower();
}
