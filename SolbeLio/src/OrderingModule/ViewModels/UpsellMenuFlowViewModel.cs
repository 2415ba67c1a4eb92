/*
 * Popup that shows an upsell menu flow passed in at navigation and reports, through its result,
 * that the user chose to add it to the cart.
 */
using System.Windows.Input;
using CommunityToolkit.Mvvm.Input;
using NORRATEC.Mvvm.BaseObjects;
using NORRATEC.Mvvm.Interfaces;
using SolbeLio.OrderingModule.Models.MenuFlow;
using SolbeLio.OrderingModule.NavigationModels;

namespace SolbeLio.OrderingModule.ViewModels;

public sealed class UpsellMenuFlowViewModel : NorratecPopupViewModelBase<MenuFlowUpsellResultModel>, IInitializeWith<MenuFlowUpsellNavigationModel>
{
    /// <summary>
    /// This field is non-nullable but has no initializer, so it is null until InitializeAsync
    /// assigns it from the navigation data.
    /// </summary>
    private SolbeLioMenuFlow _upsellMenuFlow;

    public SolbeLioMenuFlow UpsellMenuFlow
    {
        get => _upsellMenuFlow;
        private set => SetProperty(ref _upsellMenuFlow, value);
    }

    public ICommand AddToCartCommand { get; }

    public UpsellMenuFlowViewModel(IAppNavigationService navigationService, IPopupService popupService) : base(navigationService, popupService)
    {
        AddToCartCommand = new RelayCommand(OnAddToCart);
    }

    public Task InitializeAsync(MenuFlowUpsellNavigationModel navigationData)
    {
        UpsellMenuFlow = navigationData.UpsellMenuFlow;

        return Task.CompletedTask;
    }

    private void OnAddToCart()
    {
        // In this class, the only path that closes the popup with a result is this one, and it
        // always passes true.
        ClosePopup(new MenuFlowUpsellResultModel(true));
    }
}
