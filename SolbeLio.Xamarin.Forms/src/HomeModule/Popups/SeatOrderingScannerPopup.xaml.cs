/*
 * Compiled-XAML popup binding a seat-ordering scanner view model to a table-ordering scanner
 * result type, all other behavior coming from the base popup.
 */
using NORRATEC.Interfaces.Xamarin;
using SolbeLio.CoreModule.NavigationModels;
using SolbeLio.HomeModule.Enums;
using SolbeLio.HomeModule.ViewModels;
using SolbeLio.Xamarin.Forms.CoreModule.BaseObjects;
using SolbeLio.Xamarin.Forms.CoreModule.Toolbox;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SolbeLio.Xamarin.Forms.HomeModule.Popups
{
    using SolbeLio.Xamarin.Forms.CoreModule.Components;

    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SeatOrderingScannerPopup : SolbeLioPopup<SeatOrderingScannerViewModel, TableOrderingScannerResultModel>
    {
        /// <summary>
        /// MainGrid is the named XAML grid; it is null until InitializeComponent has run.
        /// </summary>
        protected override Layout BottomElementToApplySafeArea => this.MainGrid;

        /// <summary>
        /// The base constructor receives the view model and device service before
        /// InitializeComponent builds the XAML.
        /// </summary>
        public SeatOrderingScannerPopup(SeatOrderingScannerViewModel viewModel, IDeviceSpecificServiceXamarin deviceSpecificService)
            : base(viewModel, deviceSpecificService) =>
            InitializeComponent();
    }
}
