/*
 * Code-behind for an order configuration popup whose view model and result types are fixed by its
 * generic base class. It passes the view model and device service to that base, loads the compiled
 * XAML, and gives the start-order button as the bottom layout.
 */
using Rg.Plugins.Popup.Pages;
using SolbeLio.CoreModule.Resources;
using SolbeLio.CoreModule.Toolbox;
using SolbeLio.OrderingModule.Enums;
using SolbeLio.OrderingModule.NavigationModels;
using SolbeLio.OrderingModule.ViewModels;
using SolbeLio.Xamarin.Forms.CoreModule.BaseObjects;
using SolbeLio.Xamarin.Forms.CoreModule.Components.Buttons;
using Toolbox = SolbeLio.Xamarin.Forms.CoreModule.Toolbox;
using Xamarin.CommunityToolkit.Converters;
using Xamarin.Forms;
using Xamarin.Forms.PancakeView;
using Xamarin.Forms.Xaml;
using Lottie.Forms;
using NORRATEC.Interfaces.Xamarin;
using SolbeLio.Xamarin.Forms.OrderingModule.Components.OrderConfig;
using SolbeLio.OrderingModule.DesignModels;
using SolbeLio.Xamarin.Forms.CoreModule.Components.ReactedDesignModels;

namespace SolbeLio.Xamarin.Forms.OrderingModule.Popups
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class OrderConfigPopup : SolbeLioPopup<OrderConfigViewModel, OrderConfigResultModel>
    {
        /// <summary>
        /// StartOrderButton is the field generated from the XAML, so this getter returns null until
        /// InitializeComponent has run in the constructor.
        /// </summary>
        protected override Layout BottomElementToApplySafeArea => StartOrderButton;
        
        public OrderConfigPopup(OrderConfigViewModel viewModel, IDeviceSpecificServiceXamarin deviceSpecificService) 
            : base(viewModel, deviceSpecificService)
        {
            // Builds the XAML tree and assigns named fields such as StartOrderButton; this runs
            // only after the base constructor has finished.
            InitializeComponent();
        }
    }
}
