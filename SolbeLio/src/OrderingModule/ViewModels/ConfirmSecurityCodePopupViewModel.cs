/*
 * Popup that asks for a card's security code before paying. InitializeAsync supplies the card name
 * and type shown to the user. PayCommand closes the popup and returns the entered code as its
 * result to the awaiting caller.
 */
using System.Windows.Input;
using ApiService.DTO.Enums;
using CommunityToolkit.Mvvm.Input;
using NORRATEC.Mvvm.BaseObjects;
using NORRATEC.Mvvm.Interfaces;
using SolbeLio.OrderingModule.NavigationModels;
using System.Threading.Tasks;

namespace SolbeLio.OrderingModule.ViewModels;

public class ConfirmSecurityCodePopupViewModel :
    NorratecPopupViewModelBase<ConfirmSecurityCodeResultModel>,
    IInitializeWith<ConfirmSecurityCodeNavigationModel>
{
    private string? _cardDisplayName;

    /// <summary>
    /// Plain auto-property with no change notification; it is written through the view binding.
    /// </summary>
    public string? SecurityCode { get; set; }

    public string? CardDisplayName
    {
        get => _cardDisplayName;
        private set => SetProperty(ref _cardDisplayName, value);
    }

    public CreditCardType CardType { get; private set; }

    public ICommand PayCommand { get; }

    public ConfirmSecurityCodePopupViewModel(
        IAppNavigationService navigationService,
        IPopupService popupService) : base(navigationService, popupService)
    {
        PayCommand = new RelayCommand(OnPayCommand);
    }

    private void OnPayCommand()
    {
        // Passes whatever SecurityCode holds at that moment; nothing here checks it.
        ClosePopup(new ConfirmSecurityCodeResultModel(SecurityCode!));
    }

    /// <summary>
    /// Completes synchronously and only copies display data from the navigation model.
    /// </summary>
    public Task InitializeAsync(ConfirmSecurityCodeNavigationModel navigationData)
    {
        CardDisplayName = navigationData.CardDisplayName;
        CardType = navigationData.CardType;

        return Task.CompletedTask;
    }
}
