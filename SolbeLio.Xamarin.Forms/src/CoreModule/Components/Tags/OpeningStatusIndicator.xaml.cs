/*
 * Shows a location's opening status as text plus a coloured indicator, both defined in XAML.
 * Changing either bindable property, opening hours or status, triggers the same refresh, so the
 * display follows whichever is set last. Nothing is written until opening hours are non-null. The
 * refresh picks a text resource and colour for the status and fills in the closing or opening time
 * as a short lowercase hour.
 */
using System;
using BusinessLogic.Interfaces.Enums;
using BusinessLogic.Interfaces.Models;
using NORRATEC.Mvvm.Xamarin.Extensions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SolbeLio.Xamarin.Forms.CoreModule.Components.Tags
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class OpeningStatusIndicator
    {
        public NorratecOpeningHoursModel OpeningHours
        {
            get => (NorratecOpeningHoursModel)GetValue(OpeningHoursProperty);
            set => SetValue(OpeningHoursProperty, value);
        }

        /// <summary>
        /// Defaults to null, so status changes before hours are bound leave the display untouched.
        /// </summary>
        public static readonly BindableProperty OpeningHoursProperty = BindablePropertyExtensions.CreateBindableProperty<OpeningStatusIndicator, NorratecOpeningHoursModel>(nameof(OpeningHours), default, BindingMode.OneWay, null, tuple =>
        {
            tuple.Item1.RefreshOpeningStatusText();
        });

        public LocationStatus LocationStatus
        {
            get => (LocationStatus)GetValue(LocationStatusProperty);
            set => SetValue(LocationStatusProperty, value);
        }

        /// <summary>
        /// Defaults to Closing, so hours bound without a status show the closed text with the
        /// opening time.
        /// </summary>
        public static readonly BindableProperty LocationStatusProperty = BindablePropertyExtensions.CreateBindableProperty<OpeningStatusIndicator, LocationStatus>(nameof(LocationStatus), LocationStatus.Closing, BindingMode.OneWay, null, tuple => tuple.Item1.RefreshOpeningStatusText());

        public OpeningStatusIndicator()
        {
            InitializeComponent();
        }

        private void RefreshOpeningStatusText()
        {
            // Refreshes fired before hours exist return early, and the text and colour keep their
            // previous values.
            if (OpeningHours is null)
                return;

            // Open and ClosingSoon report the closing time, while Closing and OrderingNotAvailable
            // report the next opening time.
            switch (LocationStatus)
            {
                case LocationStatus.Open:
                    OpeningStatusText.Text = string.Format(SolbeLio.CoreModule.Resources.TextResources.OpeningStatusIndicatorOpeningText, ConvertDateTimeToString(OpeningHours.ClosingTime));
                    StatusIndicator.Color = Xamarin.Forms.CoreModule.Toolbox.Styles.OpeningStatusIndicator.OpenColor;
                    break;

                case LocationStatus.ClosingSoon:
                    OpeningStatusText.Text = string.Format(SolbeLio.CoreModule.Resources.TextResources.OpeningStatusIndicatorClosingSoonText, ConvertDateTimeToString(OpeningHours.ClosingTime));
                    StatusIndicator.Color = Xamarin.Forms.CoreModule.Toolbox.Styles.OpeningStatusIndicator.ClosingSoonColor;
                    break;

                case LocationStatus.Closing:
                    OpeningStatusText.Text = string.Format(SolbeLio.CoreModule.Resources.TextResources.OpeningStatusIndicatorClosingText, ConvertDateTimeToString(OpeningHours.OpeningTime));
                    StatusIndicator.Color = Xamarin.Forms.CoreModule.Toolbox.Styles.OpeningStatusIndicator.ClosedColor;
                    break;

                case LocationStatus.OrderingNotAvailable:
                    OpeningStatusText.Text = string.Format(SolbeLio.CoreModule.Resources.TextResources.OpeningStatusIndicatorOrderingNotAvailableText, ConvertDateTimeToString(OpeningHours.OpeningTime));
                    StatusIndicator.Color = Xamarin.Forms.CoreModule.Toolbox.Styles.OpeningStatusIndicator.ClosedColor;
                    break;

                default:
                    // Any value outside the four handled cases throws, including integers cast to
                    // the enum.
                    throw new ArgumentOutOfRangeException(nameof(LocationStatus), LocationStatus, null);
            }
        }

        /// <summary>
        /// Drops minutes on the full hour, so 9:00 PM gives "9pm" and 9:30 PM gives "9:30pm". The
        /// designator follows the current culture before lowercasing.
        /// </summary>
        private static string ConvertDateTimeToString(DateTime time)
        {
            return (time.Minute == 0
                ? $"{time:htt}"
                : $"{time:h:mmtt}")
                .ToLower();
        }
    }
}
