/*
 * Code-behind for a popup bound to a RewardsListViewModel, whose content comes from its paired
 * XAML.
 */
using SolbeLio.Xamarin.Forms.CoreModule.BaseObjects;

using NORRATEC.Interfaces.Xamarin;

using SolbeLio.OrderingModule.ViewModels;
using ResourceText = SolbeLio.CoreModule.Resources.TextResources;
using ResourceIcons = SolbeLio.CoreModule.Toolbox.SvgPaths;
using XamarinStyles = SolbeLio.Xamarin.Forms.CoreModule.Toolbox.Styles;
using CoreColor = SolbeLio.Xamarin.Forms.CoreModule.Toolbox.Colors;

namespace SolbeLio.Xamarin.Forms.OrderingModule.Popups
{
    public partial class RewardsListPopup : SolbeLioPopup<RewardsListViewModel>
    {
        #region Constructor

        /// <summary>
        /// The base constructor runs first, so it receives the view model and device service before
        /// any XAML element exists.
        /// </summary>
        public RewardsListPopup(RewardsListViewModel viewModel, IDeviceSpecificServiceXamarin deviceSpecificService) : base(viewModel, deviceSpecificService)
        {
            // Builds the XAML-defined layout; without this call the popup shows nothing.
            InitializeComponent();
        }

        #endregion
    }
}
