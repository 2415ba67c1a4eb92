/*
 * Popup for editing special-instruction text. It is seeded from navigation data and closes with
 * the current text as its result when the add command runs.
 */
using System.Windows.Input;
using CommunityToolkit.Mvvm.Input;
using NORRATEC.Mvvm.BaseObjects;
using NORRATEC.Mvvm.Interfaces;
using SolbeLio.OrderingModule.NavigationModels;

namespace SolbeLio.OrderingModule.ViewModels;

public class SpecialInstructionsViewModel : NorratecPopupViewModelBase<SpecialInstructionsResultModel>, IInitializeWith<SpecialInstructionsNavigationModel>
{
    private string? _specialInstructions;

    public string? SpecialInstructions
    {
        get => _specialInstructions;
        set => SetProperty(ref _specialInstructions, value);
    }

    public ICommand AddSpecialInstructionsCommand { get; }

    public SpecialInstructionsViewModel(IAppNavigationService navigationService,
                                        IPopupService popupService) :
        base(navigationService, popupService)
    {
        AddSpecialInstructionsCommand = new RelayCommand(OnAddSpecialInstructionsCommand);
    }

    public async Task InitializeAsync(SpecialInstructionsNavigationModel navigationData)
    {
        // Null input becomes an empty string, so the editor starts blank and the null-forgiving
        // operator in the add handler holds unless a binding later sets the text to null.
        SpecialInstructions = navigationData.SpecialInstructions ?? string.Empty;
        // Awaiting a completed task only keeps the method async; no real work is awaited.
        await Task.CompletedTask;
    }

    private void OnAddSpecialInstructionsCommand()
    {
        ClosePopup(new SpecialInstructionsResultModel(SpecialInstructions!));
    }
}
