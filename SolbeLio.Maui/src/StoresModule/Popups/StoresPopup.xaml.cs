/*
 * Popup over a StoresViewModel that returns a StoresPopupResultModel, handing its base class the
 * header and main grid as the top and bottom safe-area elements.
 */
using NORRATEC.Interfaces;
using SolbeLio.Maui.CoreModule.BaseObjects;
using SolbeLio.Maui.CoreModule.Toolbox;
using SolbeLio.Maui.StoresModule.Components;
using SolbeLio.Maui.StoresModule.Converters;
using SolbeLio.StoresModule.NavigationModels;
using SolbeLio.StoresModule.ViewModels;
using CommunityToolkit.Maui.Converters;
using NORRATEC.Mvvm.Maui.Implementations;
using Mopups.Enums;

namespace SolbeLio.Maui.StoresModule.Popups
{
    public partial class StoresPopup : SolbeLioPopup<StoresViewModel, StoresPopupResultModel>
    {
        /// <summary>
        /// HeaderView and MainContentGrid are XAML-named fields, so these getters return null until
        /// InitializeComponent has run.
        /// </summary>
        protected override View TopElementToApplySafeArea => HeaderView;

        protected override View BottomElementToApplySafeArea => MainContentGrid;

        /// <summary>
        /// The base constructor runs before InitializeComponent, so if it reads the safe-area
        /// overrides it gets null for both.
        /// </summary>
        public StoresPopup(StoresViewModel viewModel, IDeviceSpecificService deviceSpecificService) : base(viewModel, deviceSpecificService)
        {
            InitializeComponent();
        }
    }
}
