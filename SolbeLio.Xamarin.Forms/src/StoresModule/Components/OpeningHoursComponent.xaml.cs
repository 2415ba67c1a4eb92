/*
 * Shows a store location's opening hours in a collapsible expander. The location and its
 * ordering-time entries come in through one-way bindable properties, and tapping the expander
 * rotates a chevron icon to match its state.
 */
using ApiService.DTO.Location;
using System.Collections.Generic;
using SolbeLio.CoreModule.Models;
using SolbeLio.Xamarin.Forms.CoreModule.Components.Buttons;
using SolbeLio.Xamarin.Forms.CoreModule.Components.Tags;
using SolbeLio.Xamarin.Forms.CoreModule.Resources.Fonts;
using SolbeLio.Xamarin.Forms.CoreModule.Toolbox;
using Xamarin.CommunityToolkit.UI.Views;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SolbeLio.Xamarin.Forms.StoresModule.Components
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class OpeningHoursComponent : ContentView
    {
        /// <summary>
        /// One-way, so values flow only from the binding source into the component; it is null
        /// until a location is bound.
        /// </summary>
        public static readonly BindableProperty LocationProperty = NORRATEC.Mvvm.Xamarin.Extensions.BindablePropertyExtensions.CreateBindableProperty<OpeningHoursTileComponent, SolbeLioLocationModel>("Location", null, BindingMode.OneWay);
        public SolbeLioLocationModel Location
        {
            get => (SolbeLioLocationModel)GetValue(LocationProperty);
            set => SetValue(LocationProperty, value);
        }

        /// <summary>
        /// Also one-way and null until bound.
        /// </summary>
        public static readonly BindableProperty OpeningHoursProperty = NORRATEC.Mvvm.Xamarin.Extensions.BindablePropertyExtensions.CreateBindableProperty<OpeningHoursTileComponent, IEnumerable<LocationOrderingTimeInfoModel>>("OpeningHours", null, BindingMode.OneWay);
        public IEnumerable<LocationOrderingTimeInfoModel> OpeningHours
        {
            get => (IEnumerable<LocationOrderingTimeInfoModel>)GetValue(OpeningHoursProperty);
            set => SetValue(OpeningHoursProperty, value);
        }

        public OpeningHoursComponent()
        {
            // Must run first, so that named elements such as Expander and ChevronImage exist
            // before the tap handler uses them.
            InitializeComponent();
        }

        /// <summary>
        /// Rotates the chevron over 250 ms at 16 ms per frame, about 16 steps; committing under the
        /// same name on this owner replaces a rotation still running.
        /// </summary>
        private void OnExpanderTapped(object sender, System.EventArgs e)
        {
            // Starts from the chevron's current angle, so a tap mid-rotation turns back smoothly,
            // for example from 90 to 0.
            new Animation(
                callback: value => ChevronImage.Rotation = value,
                start: ChevronImage.Rotation,
                end: Expander.IsExpanded ? 180d : 0d,
                easing: Easing.CubicInOut
                )
                .Commit(
                    owner: this,
                    name: "ChevronRotationAnimation",
                    length: 250,
                    rate: 16);
        }
    }
}
