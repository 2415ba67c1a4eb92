/*
 * Serves as the shared base for popups that customise a menu flow. It holds the flow and a popup
 * mode, reads two instance settings once, and turns taps on products and page headers into
 * operations on MenuFlow. Each product handler first resolves the product's parent page through
 * GetProductParentPage. It then either changes the quantity directly and advances with
 * TrySetNextPageOpenedAndCloseCurrent, or, for customizable products, opens a customisation or
 * multi-select popup that receives the same flow instance. Derived classes must set MenuFlow
 * before any command runs, since every handler dereferences it. Special instructions are edited in
 * their own popup and written back into the flow.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using BusinessLogic.Core.Extensions;
using CommunityToolkit.Mvvm.Input;
using NORRATEC.Mvvm.BaseObjects;
using NORRATEC.Mvvm.Interfaces;
using SolbeLio.CoreModule.Interfaces;
using SolbeLio.OrderingModule.Enums;
using SolbeLio.OrderingModule.Models.MenuFlow;
using SolbeLio.OrderingModule.NavigationModels;
using MITAREL.Agnostics.Abstractions;
using SolbeLio.OrderingModule.Extensions;

namespace SolbeLio.OrderingModule.ViewModels;

public abstract class MenuFlowCustomisationViewModelBase : NorratecPopupViewModelBase<MenuFlowResultModel>
{
    /// <summary>
    /// Protected so subclasses can assign it and handlers can pass the same instance to child
    /// popups; writing the field directly skips the change notification that the MenuFlow setter
    /// raises.
    /// </summary>
    protected SolbeLioMenuFlow _menuFlow;
    private ItemPopupMode _mode;

    public SolbeLioMenuFlow MenuFlow
    {
        get => _menuFlow;
        protected set => SetProperty(ref _menuFlow, value);
    }

    public ItemPopupMode Mode
    {
        get => _mode;
        protected set => SetProperty(ref _mode, value);
    }

    public bool ShouldShowAverageDailyIntake { get; }
    public bool ShouldAllowSpecialInstructions { get; }

    public ICommand AddSpecialInstructionsCommand { get; }
    public ICommand ClearSpecialInstructionsCommand { get; }
    public ICommand AddProductCommand { get; }
    public ICommand ProductIncreaseQuantityCommand { get; }
    public ICommand ProductDecreaseQuantityCommand { get; }
    public ICommand SelectProductCommand { get; }
    public ICommand HeaderTappedCommand { get; }



    protected MenuFlowCustomisationViewModelBase(
        IAppNavigationService navigationService,
        IPopupService popupService,
        ISolbeLioInstanceSettings instanceSettings)
        : base(navigationService, popupService)
    {
        // Both settings are read once at construction, so later changes to the instance settings
        // are not reflected.
        ShouldAllowSpecialInstructions = instanceSettings.ShouldProductsAllowSpecialInstructions;
        ShouldShowAverageDailyIntake = instanceSettings.ShouldProductsShowAverageDailyIntake;

        AddSpecialInstructionsCommand = new AsyncRelayCommand(OnAddSpecialInstructionsCommandAsync);
        ClearSpecialInstructionsCommand = new RelayCommand(OnClearSpecialInstructionsCommand);

        AddProductCommand = new AsyncRelayCommand<SolbeLioMenuFlowProduct>(OnAddProductCommandAsync);
        ProductIncreaseQuantityCommand = new AsyncRelayCommand<SolbeLioMenuFlowProduct>(OnProductIncreaseQuantityCommandAsync);
        ProductDecreaseQuantityCommand = new AsyncRelayCommand<SolbeLioMenuFlowProduct>(OnProductDecreaseQuantityCommandAsync);
        SelectProductCommand = new RelayCommand<SolbeLioMenuFlowProduct>(OnSelectProductCommand);

        HeaderTappedCommand = new RelayCommand<SolbeLioMenuFlowPageModel>(OnHeaderTappedCommand);
    }

    private void OnClearSpecialInstructionsCommand()
    {
        MenuFlow.SpecialInstructions = string.Empty;
    }

    private async Task OnAddSpecialInstructionsCommandAsync()
    {
        var navigationModel = new SpecialInstructionsNavigationModel(MenuFlow.SpecialInstructions);
        var result = await _popupService.ShowPopupAsync<SpecialInstructionsViewModel, SpecialInstructionsNavigationModel, SpecialInstructionsResultModel>(navigationModel);
        // A null result keeps the existing text, so dismissing the popup does not wipe it; an
        // empty string from the popup would still overwrite it.
        MenuFlow.SpecialInstructions = result.SpecialInstructions ?? MenuFlow.SpecialInstructions;
    }

    private async Task OnAddProductCommandAsync(SolbeLioMenuFlowProduct tappedProduct)
    {
        // If the product is already selected, a tap edits the existing customisation for
        // customizable products and does nothing otherwise; this path never adds a unit or
        // advances the page.
        if (tappedProduct.Quantity > 0)
        {
            if (tappedProduct.CanCustomize)
            {
                await EditProductAsync(tappedProduct);
            }
            return;
        }

        var page = (SolbeLioMenuFlowPageModel)MenuFlow.GetProductParentPage(tappedProduct);
        
        // Customizable products go through the customisation popup, and the page advances once the
        // popup closes, whatever the user did in it.
        if (tappedProduct.CanCustomize && tappedProduct.Quantity == 0)
        {
            await AddCustomizableProductAsync(page, tappedProduct);
            MenuFlow.TrySetNextPageOpenedAndCloseCurrent(page);
            return;
        }

        // Plain products are selected with quantity 1. Advancing waits 200 ms here, whereas
        // OnSelectProductCommand advances immediately.
        MenuFlow.SelectProduct(page, tappedProduct, 1);
        await AsyncStatics.DelayAsync(TimeSpan.FromMilliseconds(200));
        MenuFlow.TrySetNextPageOpenedAndCloseCurrent(page);
    }

    private void OnSelectProductCommand(SolbeLioMenuFlowProduct tappedProduct)
    {
        var page = (SolbeLioMenuFlowPageModel)MenuFlow.GetProductParentPage(tappedProduct);
        MenuFlow.SelectProduct(page, tappedProduct, 1);
        MenuFlow.TrySetNextPageOpenedAndCloseCurrent(page);
    }

    private async Task OnProductIncreaseQuantityCommandAsync(SolbeLioMenuFlowProduct tappedProduct)
    {
        var page = (SolbeLioMenuFlowPageModel)MenuFlow.GetProductParentPage(tappedProduct);

        // When the page refuses one more unit, the tap is ignored with no feedback.
        if (!page.CanIncreaseProductQuantity(tappedProduct, 1))
        {
            return;
        }

        // For customizable products, adding goes through the multi-select popup instead of a
        // direct increase, and this path does not advance the page.
        if (tappedProduct.CanCustomize)
        {
            await _popupService.ShowPopupAsync<MenuFlowMultiSelectViewModel, MenuFlowMultiSelectNavigationModel>(new MenuFlowMultiSelectNavigationModel(page, tappedProduct, _menuFlow));
            return;
        }

        MenuFlow.IncreaseProductQuantity(page, tappedProduct, 1);
        MenuFlow.TrySetNextPageOpenedAndCloseCurrent(page);
    }

    private async Task OnProductDecreaseQuantityCommandAsync(SolbeLioMenuFlowProduct tappedProduct)
    {
        // A product at quantity 0 has nothing to remove, so the tap is ignored before the page
        // lookup.
        if (tappedProduct.Quantity == 0)
        {
            return;
        }

        var page = (SolbeLioMenuFlowPageModel)MenuFlow.GetProductParentPage(tappedProduct);

        // With more than one unit of a customizable product, the user chooses what to remove in
        // the multi-select popup; a single unit or a plain product is decreased directly.
        // Decreasing never advances the page.
        if (tappedProduct.CanCustomize && tappedProduct.Quantity > 1)
        {
            await _popupService.ShowPopupAsync<MenuFlowMultiSelectViewModel, MenuFlowMultiSelectNavigationModel>(new MenuFlowMultiSelectNavigationModel(page, tappedProduct, _menuFlow));
            return;
        }

        MenuFlow.DecreaseProductQuantity(page, tappedProduct);
    }

    private async Task AddCustomizableProductAsync(SolbeLioMenuFlowPageModel pageModel, SolbeLioMenuFlowProduct product)
    {
        // Passes false as the last argument; EditProductAsync passes true together with the
        // existing selected entry.
        await _popupService.ShowPopupAsync<MenuFlowProductCustomisationViewModel, MenuFlowProductCustomisationNavigationModel>(new MenuFlowProductCustomisationNavigationModel(pageModel, product, _menuFlow, false));
    }

    private async Task EditProductAsync(SolbeLioMenuFlowProduct product)
    {
        var page = (SolbeLioMenuFlowPageModel)MenuFlow.GetProductParentPage(product);
        // The popup receives the page's selected entry with the same Id rather than the tapped
        // product itself; if there is no such entry, no popup opens.
        var selectedProduct = page.SelectedProducts.OfType<SolbeLioMenuFlowProduct>().FirstOrDefault(selectedProduct => selectedProduct.Id == product.Id);

        if (selectedProduct == null)
        {
            return;
        }

        await _popupService.ShowPopupAsync<MenuFlowProductCustomisationViewModel, MenuFlowProductCustomisationNavigationModel>(new MenuFlowProductCustomisationNavigationModel(page, selectedProduct, _menuFlow, true));
    }

    private void OnHeaderTappedCommand(SolbeLioMenuFlowPageModel tappedPage)
    {
        // Headers behave like an accordion. Tapping an open page closes it and leaves all pages
        // closed. Tapping a closed page opens it and closes every other visible page of type
        // SolbeLioMenuFlowPageModel.
        if (tappedPage.IsOpen)
        {
            tappedPage.IsOpen = false;
        }
        else
        {
            foreach (var page in MenuFlow.VisiblePages.OfType<SolbeLioMenuFlowPageModel>())
            {
                page.IsOpen = page == tappedPage;
            }
        }
    }
}
