/*
 * Asks the user to confirm moving to a new seat by showing the current order's location next to
 * the seat position passed in through navigation. Confirming closes the popup with a true result.
 */
using System.Threading.Tasks;
using System.Windows.Input;
using BusinessLogic.Core.Models;
using CommunityToolkit.Mvvm.Input;
using NORRATEC.Mvvm.BaseObjects;
using NORRATEC.Mvvm.Interfaces;
using SolbeLio.CoreModule.Models;
using SolbeLio.HomeModule.NavigationModels;
using SolbeLio.OrderingModule.Models;

namespace SolbeLio.HomeModule.ViewModels;

public sealed class ConfirmChangeSeatViewModel : NorratecPopupViewModelBase<ConfirmChangeSeatResultModel>, IInitializeWith<ConfirmChangeSeatNavigationModel>
{
    private NorratecSeatPositionModel _newSeatPosition;

    public ConfirmChangeSeatViewModel(IAppNavigationService navigationService, IPopupService popupService, SolbeLioCurrentOrder solbeLioCurrentOrder) : base(navigationService, popupService)
    {
        // Captured once from the current order; CurrentLocation has no setter and raises no change
        // notification afterwards.
        CurrentLocation = solbeLioCurrentOrder.Location;
        ConfirmCommand = new RelayCommand(OnConfirmCommand);
    }

    public SolbeLioLocationModel CurrentLocation { get; }
    
    public NorratecSeatPositionModel NewSeatPosition
    {
        get => _newSeatPosition;
        // Raised through SetProperty because it is assigned after construction, in
        // InitializeAsync.
        private set => SetProperty(ref _newSeatPosition, value);
    }

    public ICommand ConfirmCommand { get; }

    public async Task InitializeAsync(ConfirmChangeSeatNavigationModel navigationModel)
    {
        NewSeatPosition = navigationModel.SeatPosition;
        // Awaiting a completed task lets initialization finish synchronously.
        await Task.CompletedTask;
    }

    private void OnConfirmCommand()
    {
        ClosePopup(new ConfirmChangeSeatResultModel(true));
    }
}
