/*
 * Shows a dashboard call-out tile that arrives through navigation, in a popup that closes with a
 * positive result when its bottom button is pressed.
 */
using System.Threading.Tasks;
using CommunityToolkit.Mvvm.Input;
using NORRATEC.Mvvm.BaseObjects;
using NORRATEC.Mvvm.Interfaces;
using SolbeLio.HomeModule.DesignModels;
using SolbeLio.HomeModule.NavigationModels;

namespace SolbeLio.HomeModule.ViewModels
{
    public class CallOutViewModel : NorratecPopupViewModelBase<CallOutResultModel>, IInitializeWith<CallOutNavigationModel>
    {
        private DashboardCallOutSectionTileDesignModel _callOutSectionTile;

        public CallOutViewModel(IAppNavigationService navigationService, IPopupService popupService) : base(navigationService, popupService)
        {
            BottomButtonCommand = new RelayCommand(OnBottomButtonCommand);
        }

        /// <summary>
        /// Set once in InitializeAsync; SetProperty raises the change so the view updates when
        /// navigation data arrives.
        /// </summary>
        public DashboardCallOutSectionTileDesignModel CallOutSectionTile
        {
            get => _callOutSectionTile;
            private set => SetProperty(ref _callOutSectionTile, value);
        }

        public System.Windows.Input.ICommand BottomButtonCommand { get; }

        public Task InitializeAsync(CallOutNavigationModel navigationData)
        {
            CallOutSectionTile = navigationData.CallOutSectionTile;

            return Task.CompletedTask;
        }

        private void OnBottomButtonCommand()
        {
            // The only close path here, so the result is always true.
            ClosePopup(new CallOutResultModel(true));
        }
    }
}
