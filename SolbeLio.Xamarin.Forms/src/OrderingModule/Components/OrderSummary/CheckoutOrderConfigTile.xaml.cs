/*
 * Shows a checkout tile that summarises where and when an order will be handed over, using five
 * bindable properties. Each property's change callback rewrites one or more labels. A location
 * change fills the store name, the location line and the time line. Seat and table changes rebuild
 * the location line and the time line, and order type and pickup date changes rebuild only the
 * time line. Each callback reads the current values of all properties, so once Location is
 * non-null the labels come out the same whatever order a binding context sets them in.
 */
using System;
using System.Text;
using NORRATEC.Extensions.Helpers;
using NORRATEC.Mvvm.Xamarin.Extensions;
using SolbeLio.CoreModule.Models;
using SolbeLio.CoreModule.Resources;
using Xamarin.Forms;
using BusinessLogic.Core.Models;

namespace SolbeLio.Xamarin.Forms.OrderingModule.Components.OrderSummary
{
    public partial class CheckoutOrderConfigTile
    {
        /// <summary>
        /// The callback receives the new value. A null location is ignored, so the labels keep
        /// whatever they last showed.
        /// </summary>
        public static readonly BindableProperty LocationProperty = BindablePropertyExtensions
                                                                   .CreateBindableProperty<
                                                                       CheckoutOrderConfigTile,
                                                                       SolbeLioLocationModel>(
                                                                       nameof(Location),
                                                                       propertyChanged: tuple =>
                                                                           tuple.Instance.OnLocationPropertyChanged(
                                                                               tuple.NewValue));

        /// <summary>
        /// The order type only supplies the default minutes on the time line, so only that line is
        /// refreshed.
        /// </summary>
        public static readonly BindableProperty OrderTypeProperty = BindablePropertyExtensions
                                                                   .CreateBindableProperty<
                                                                       CheckoutOrderConfigTile,
                                                                       NorratecOrderTypeModel>(
                                                                       nameof(OrderType),
                                                                       propertyChanged: tuple =>
                                                                           tuple.Instance.RefreshPickUpTimeText());

        /// <summary>
        /// A null date selects the as-soon-as-possible wording. A value selects the date-specific
        /// wording built in FormatSelectedPickupDate.
        /// </summary>
        public static readonly BindableProperty SelectedPickUpDateProperty = BindablePropertyExtensions
           .CreateBindableProperty<CheckoutOrderConfigTile, DateTime?>(
                nameof(SelectedPickUpDate),
                propertyChanged: tuple => tuple.Instance.RefreshPickUpTimeText());

        /// <summary>
        /// Seat and table share one callback because either can override the location line in
        /// GetDistanceText. The seat also decides between delivery and pickup wording on the time
        /// line.
        /// </summary>
        public static readonly BindableProperty SelectedSeatProperty = BindablePropertyExtensions
                                                                      .CreateBindableProperty<
                                                                          CheckoutOrderConfigTile,
                                                                          NorratecSeatPositionModel>(
                                                                          nameof(SelectedSeat),
                                                                          propertyChanged: tuple =>
                                                                              tuple.Instance
                                                                                  .OnSelectedTableChanged());

        
        /// <summary>
        /// A table number takes precedence over the seat on the location line. Unlike the seat, it
        /// does not switch the time line to delivery wording.
        /// </summary>
        public static readonly BindableProperty TableNoProperty = BindablePropertyExtensions
                                                                      .CreateBindableProperty<
                                                                          CheckoutOrderConfigTile, int?>(
                                                                          nameof(TableNo),
                                                                          propertyChanged: tuple =>
                                                                              tuple.Instance
                                                                                  .OnSelectedTableChanged());

        public SolbeLioLocationModel Location
        {
            get => (SolbeLioLocationModel)GetValue(LocationProperty);
            set => SetValue(LocationProperty, value);
        }

        public NorratecOrderTypeModel OrderType
        {
            get => (NorratecOrderTypeModel)GetValue(OrderTypeProperty);
            set => SetValue(OrderTypeProperty, value);
        }

        public DateTime? SelectedPickUpDate
        {
            get => (DateTime?)GetValue(SelectedPickUpDateProperty);
            set => SetValue(SelectedPickUpDateProperty, value);
        }

        public NorratecSeatPositionModel SelectedSeat
        {
            get => (NorratecSeatPositionModel)GetValue(SelectedSeatProperty);
            set => SetValue(SelectedSeatProperty, value);
        }

        public int? TableNo
        {
            get => (int?)GetValue(TableNoProperty);
            set => SetValue(TableNoProperty, value);
        }

        public CheckoutOrderConfigTile()
        {
            InitializeComponent();
        }

        private void OnLocationPropertyChanged(SolbeLioLocationModel locationModel)
        {
            // With this guard the store label is only written for a real location, and clearing
            // Location leaves the previous text in place.
            if (locationModel is null) return;

            StoreLocationLabel.Text = string.Format(TextResources.CheckoutPopupStoreLabelText,
                                                    locationModel.FriendlyName);
            DistanceToLocationLabel.Text = GetDistanceText();
            RefreshPickUpTimeText();
        }

        /// <summary>
        /// Builds the tile's second line with a fixed priority: a table number wins, then a seat,
        /// then the store's address and distance. With no location at all it returns an empty
        /// string, even if a table or seat is set.
        /// </summary>
        private string GetDistanceText()
        {
            var locationModel = Location;
            if (locationModel is null) return string.Empty;

            var table = TableNo;
            if (table is not null)
            {
                return string.Format(TextResources.CheckoutPopupDeliveryTableText,
                                     (int)table);
            }

            var seat = SelectedSeat;
            if (seat is not null)
            {
                return string.Format(TextResources.CheckoutPopupDeliveryRowSeatText,
                                     seat.RowNo,
                                     seat.SeatNo);
            }

            // Address and distance are joined by the divider only when both are present. For
            // example, address "Main St" with distance 2 gives the address, the divider and the
            // formatted distance. Distance alone gives just the formatted distance, and neither
            // gives an empty string.
            var sb = new StringBuilder();

            if (!string.IsNullOrEmpty(locationModel.Address))
                sb.Append(locationModel.Address);
            if (!string.IsNullOrEmpty(locationModel.Address))
                if (locationModel.Distance != null)
                    sb.Append(TextResources.PointDividerText);
            if (locationModel.Distance != null)
                sb.Append(string.Format(TextResources.CheckoutPopupDistanceLabelText,
                                        locationModel.Distance));

            return sb.ToString();
        }

        /// <summary>
        /// This can run while Location is still null, in which case the location line is cleared
        /// until a location arrives.
        /// </summary>
        private void OnSelectedTableChanged()
        {
            DistanceToLocationLabel.Text = GetDistanceText();
            RefreshPickUpTimeText();
        }

        /// <summary>
        /// Chooses the wording by SelectedSeat alone: a seat means delivery to the seat, otherwise
        /// pickup. Without a chosen date, the default minutes come from the order type, then the
        /// location, then 0. For example, with no order type and a location with 15, the text shows
        /// 15.
        /// </summary>
        private void RefreshPickUpTimeText()
        {
            if (SelectedSeat is not null)
            {
                // With a seat, the delivery templates are used, so FormatSelectedPickupDate keeps
                // its default isDelivery of true.
                PickupTimeLabel.Text = SelectedPickUpDate is null
                                           ? string.Format(
                                               TextResources.CheckoutPopupAsapDeliveryText,
                                               OrderType?.PickupTime ?? Location?.PickupTime ?? 0)
                                           : FormatSelectedPickupDate(SelectedPickUpDate.Value);
            }
            else
            {
                // Without a seat, the pickup templates are used, so false is passed to select the
                // pickup variants.
                PickupTimeLabel.Text = SelectedPickUpDate is null
                                           ? string.Format(
                                               TextResources.CheckoutPopupMinimumPickUpTimeLabelText,
                                               OrderType?.PickupTime ?? Location?.PickupTime ?? 0)
                                           : FormatSelectedPickupDate(SelectedPickUpDate.Value, false);
            }
        }

        /// <summary>
        /// Picks between a later-day text and a same-day text, each with a delivery and a pickup
        /// variant, giving four templates in total.
        /// </summary>
        private static string FormatSelectedPickupDate(DateTime selectedPickupDate, bool isDelivery = true)
        {
            // Only calendar dates are compared, so any time tomorrow counts as a later day. Any
            // time today, or an earlier date, falls through to the same-day text.
            if (selectedPickupDate.Date > DateTimeProvider.Today.Date)
            {
                // The later-day text embeds the date and time, formatted through DateWithTimeText
                // and upper-cased.
                return string.Format(
                    isDelivery
                        ? TextResources.CheckoutPopupDeliveryNextDaysText
                        : TextResources.CheckoutPopupPickUpNextDaysText,
                    string.Format(TextResources.DateWithTimeText,
                                  selectedPickupDate).ToUpper());
            }

            return string.Format(
                isDelivery
                    ? TextResources.CheckoutPopupDeliveryText
                    : TextResources.CheckoutPopupPickUpTimeLabelText,
                DateTimeProvider.Today.AddTicks(selectedPickupDate.Ticks));
        }
    }
}
