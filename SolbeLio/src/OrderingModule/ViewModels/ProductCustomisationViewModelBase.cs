/*
 * Provides the shared commands for popups where the user customises a product: ingredient
 * quantities, ingredient toggles, sizing, section and extras resets, special instructions and
 * which section is expanded. Each handler is a thin router that forwards the tap to a method on
 * the current Product, so all customisation state lives on the product model. A derived class must
 * assign Product before any command runs, because the handlers dereference it without checks.
 * Special instructions are edited in a separate popup, and its result is written back onto the
 * product.
 */
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Windows.Input;
using CommunityToolkit.Mvvm.Input;
using NORRATEC.Mvvm.BaseObjects;
using NORRATEC.Mvvm.Interfaces;
using SolbeLio.CoreModule.Interfaces.Models;
using SolbeLio.CoreModule.Models;
using SolbeLio.OrderingModule.Models.Product;
using SolbeLio.OrderingModule.NavigationModels;

namespace SolbeLio.OrderingModule.ViewModels;

public abstract class ProductCustomisationViewModelBase : NorratecPopupViewModelBase
{
    /// <summary>
    /// The null! initializer only silences nullable warnings; the value really is null until a
    /// derived class assigns it.
    /// </summary>
    public SolbeLioProduct Product { get; protected set; } = null!;

    public RelayCommand<IIngredientTappedModel> IncreaseIngredientQuantityCommand { get; }
    public RelayCommand<IIngredientTappedModel> DecreaseIngredientQuantityCommand { get; }
    public RelayCommand<IIngredientTappedModel> ToggleIngredientCommand { get; }
    public ICommand ClearSpecialInstructionsCommand { get; }
    public ICommand AddSpecialInstructionsCommand { get; }
    public ICommand SelectSizingCommand { get; }

    public ICommand ClearSectionCommand { get; }
    public ICommand ClearExtrasCommand { get; }

    public ICommand SectionTappedCommand { get; }

    protected ProductCustomisationViewModelBase(IAppNavigationService navigationService,
                                                IPopupService popupService) :
        base(navigationService, popupService)
    {
        // None of these commands has a CanExecute predicate, so they are always enabled and rely
        // on Product already being set.
        IncreaseIngredientQuantityCommand = new RelayCommand<IIngredientTappedModel>(OnIncreaseIngredientQuantityCommand);
        DecreaseIngredientQuantityCommand = new RelayCommand<IIngredientTappedModel>(OnDecreaseIngredientQuantityCommand);
        ToggleIngredientCommand = new RelayCommand<IIngredientTappedModel>(OnToggleIngredientCommand);
        ClearSpecialInstructionsCommand = new RelayCommand(OnClearSpecialInstructionsCommand);
        AddSpecialInstructionsCommand = new AsyncRelayCommand(OnAddSpecialInstructionsCommandAsync);
        SelectSizingCommand = new RelayCommand<SolbeLioSizingOption>(OnSelectSizingCommand);
        ClearSectionCommand = new RelayCommand<SolbeLioProductSection>(ResetSection);
        ClearExtrasCommand = new RelayCommand(ResetExtras);
        SectionTappedCommand = new RelayCommand<SolbeLioProductSection>(OnSectionTappedCommand);
    }

    private void ResetSection(SolbeLioProductSection productSection)
    {
        Product.ResetSection(productSection);
    }

    private void ResetExtras()
    {
        Product.ResetExtras();
    }

    private void OnIncreaseIngredientQuantityCommand(IIngredientTappedModel tappedModel)
    {
        // Section ingredients carry their section so the product can locate them, while extras are
        // identified by the ingredient alone. Any other IIngredientTappedModel throws
        // ArgumentOutOfRangeException, and so does a null argument, because null matches no type
        // pattern and falls to default.
        switch (tappedModel)
        {
            case ProductIngredientTappedModel model:
                Product.IncreaseIngredientQuantity(model.Section, model.Ingredient);
                break;
            case ProductExtraIngredientTappedModel model:
                Product.IncreaseExtraIngredientQuantity(model.Ingredient);
                break;
            default:
                throw new ArgumentOutOfRangeException(nameof(tappedModel), $"{tappedModel} is not supported.");
        }
    }

    private void OnDecreaseIngredientQuantityCommand(IIngredientTappedModel tappedModel)
    {
        // Mirrors the increase handler: the same two model shapes are routed to the matching
        // product methods, and anything else throws.
        switch (tappedModel)
        {
            case ProductIngredientTappedModel model:
                Product.DecreaseIngredientQuantity(model.Section, model.Ingredient);
                break;
            case ProductExtraIngredientTappedModel model:
                Product.DecreaseExtraIngredientQuantity(model.Ingredient);
                break;
            default:
                throw new ArgumentOutOfRangeException(nameof(tappedModel), $"{tappedModel} is not supported.");
        }
    }

    private void OnToggleIngredientCommand(IIngredientTappedModel tappedModel)
    {
        // Only section ingredients can be toggled. Extra-ingredient taps and unknown models are
        // silently ignored here, unlike the quantity handlers, which throw.
        if (tappedModel is ProductIngredientTappedModel model)
        {
            Product.ToggleIngredient(model.Section, model.Ingredient);
        }
    }

    private void OnSelectSizingCommand(SolbeLioSizingOption sizingOption)
    {
        Product.SelectSizingOption(sizingOption);
    }

    /// <summary>
    /// Clearing stores an empty string, not null.
    /// </summary>
    private void OnClearSpecialInstructionsCommand() => Product.SpecialInstructions = string.Empty;

    private async Task OnAddSpecialInstructionsCommandAsync()
    {
        // The popup is seeded with the current text, and the await returns once the popup closes
        // with its result.
        SpecialInstructionsResultModel result = await _popupService.ShowPopupAsync<SpecialInstructionsViewModel,
            SpecialInstructionsNavigationModel, SpecialInstructionsResultModel>
            (new SpecialInstructionsNavigationModel(Product.SpecialInstructions));

        // A null text in the result keeps the existing instructions unchanged.
        Product.SpecialInstructions = result.SpecialInstructions ?? Product.SpecialInstructions;
    }

    private void OnSectionTappedCommand(SolbeLioProductSection tappedSection)
    {
        // The open section is looked up before the tapped one is flipped, so the lookup sees the
        // state as it was before the tap. OfType skips any entries in Sections that are not
        // SolbeLioProductSection.
        SolbeLioProductSection? openSection = Product.Sections.OfType<SolbeLioProductSection>().FirstOrDefault(section => section.IsOpen);

        tappedSection.IsOpen = !tappedSection.IsOpen;

        // Accordion behaviour. If A is open and B is tapped, B opens and A closes. If the open
        // section A is tapped itself, it closes and this condition is false. If nothing was open,
        // only the tapped section opens.
        if (openSection != null && tappedSection.IsOpen)
        {
            openSection.IsOpen = false;
        }
    }
}
