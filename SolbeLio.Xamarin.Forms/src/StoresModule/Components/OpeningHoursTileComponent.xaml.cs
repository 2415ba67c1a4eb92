/*
 * A tile that shows one weekday's ordering-time info for a location and highlights it when that
 * day is today, by giving both labels the selected text style whenever the bound model changes.
 */
using System;
using ApiService.DTO.Location;
using NORRATEC.Mvvm.Xamarin.Extensions;
using SolbeLio.Xamarin.Forms.CoreModule.Toolbox;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SolbeLio.Xamarin.Forms.StoresModule.Components
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class OpeningHoursTileComponent : ContentView
    {
        /// <summary>
        /// One-way bindable property whose change callback runs
        /// OnLocationOrderingTimeInfoModelChanged on the owning tile, which is the tuple's first
        /// item.
        /// </summary>
        public static readonly BindableProperty OrderingTimeInfoProperty = BindablePropertyExtensions.CreateBindableProperty<OpeningHoursTileComponent, LocationOrderingTimeInfoModel>(propertyName: nameof(OrderingTimeInfo), defaultValue: null, bindingMode: BindingMode.OneWay, propertyChangedAction: tuple => tuple.Item1.OnLocationOrderingTimeInfoModelChanged());

        public LocationOrderingTimeInfoModel OrderingTimeInfo
        {
            get => (LocationOrderingTimeInfoModel)GetValue(OrderingTimeInfoProperty);
            set => SetValue(OrderingTimeInfoProperty, value);
        }

        public OpeningHoursTileComponent() => InitializeComponent();

        private void OnLocationOrderingTimeInfoModelChanged()
        {
            // Compares against the device's local day; a null model or a different day leaves the
            // current label styles unchanged.
            if (OrderingTimeInfo != null && DateTime.Now.DayOfWeek == OrderingTimeInfo.DayOfWeek)
                WeekDayLabel.Style = HoursLabel.Style = Styles.OpeningHoursTileComponent.SelectedTextStyle;
        }
    }
}
