/*
 * Code-behind for a XAML popup typed on TableOrderingScannerViewModel and
 * TableOrderingScannerResultModel; it only builds the view from its XAML and names the grid that
 * gets the bottom safe-area handling.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using NORRATEC.Extensions;
using NORRATEC.Interfaces.Xamarin;
using NORRATEC.Logging;
using NORRATEC.Mvvm;
using SolbeLio.CoreModule;
using SolbeLio.CoreModule.Extensions;
using SolbeLio.CoreModule.NavigationModels;
using SolbeLio.CoreModule.Toolbox;
using SolbeLio.HomeModule.ViewModels;
using SolbeLio.Xamarin.Forms.CoreModule.BaseObjects;
using SolbeLio.Xamarin.Forms.CoreModule.Toolbox;
using Xamarin.Essentials;
using Xamarin.Forms.Xaml;
using Xamarin.Forms;
using ZXing;
using SolbeLio.Xamarin.Forms.CoreModule.Components;
using SolbeLio.Xamarin.Forms.CoreModule.Extensions;
using SolbeLio.HomeModule.Enums;
using static SolbeLio.CoreModule.Toolbox.AnimationPaths;
using static SolbeLio.CoreModule.Toolbox.SvgPaths;

namespace SolbeLio.Xamarin.Forms.HomeModule.Popups
{
    [XamlFilePath("HomeModule/Popups/TableOrderingScannerPopup.xaml")]
    public partial class TableOrderingScannerPopup : SolbeLioPopup<TableOrderingScannerViewModel, TableOrderingScannerResultModel>
    {
        /// <summary>
        /// Both dependencies go straight to the SolbeLioPopup base, which runs before this body.
        /// </summary>
        public TableOrderingScannerPopup(
            TableOrderingScannerViewModel viewModel, 
            IDeviceSpecificServiceXamarin deviceSpecificService)
            : base(viewModel, deviceSpecificService)
        {
            // Builds the XAML tree and assigns named elements such as MainGrid, which stays null
            // until this call.
            InitializeComponent();
        }

        /// <summary>
        /// Hands MainGrid to the base popup as its bottom element for safe-area handling.
        /// </summary>
        protected override Layout BottomElementToApplySafeArea => MainGrid;
    }
}
