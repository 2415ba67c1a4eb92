/*
 * Lists the selected entries of one product on one menu flow page and lets the user increase,
 * decrease, remove or edit them, or add another customised copy. InitializeAsync stores the page,
 * product and flow from the navigation model and must run before any command, because every
 * handler uses them through null-forgiving operators. Each handler changes the shared flow and
 * then calls UpdateProperties, which rebuilds Products and CanAddMore from the page's selected
 * products. The flow is the instance passed in by the caller, so changes made here are visible
 * there.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using CommunityToolkit.Mvvm.Input;
using NORRATEC.Mvvm.BaseObjects;
using NORRATEC.Mvvm.Interfaces;
using SolbeLio.OrderingModule.Models.MenuFlow;
using SolbeLio.OrderingModule.NavigationModels;
using SolbeLio.OrderingModule.Extensions;

namespace SolbeLio.OrderingModule.ViewModels;

public class MenuFlowMultiSelectViewModel : NorratecPopupViewModelBase, IInitializeWith<MenuFlowMultiSelectNavigationModel>
{
    private SolbeLioMenuFlowPageModel? _pageModel;
    private SolbeLioMenuFlowProduct? _product;
    private SolbeLioMenuFlow? _menuFlow;
    private IEnumerable<SolbeLioMenuFlowProduct>? _products;

    /// <summary>
    /// Assigned a deferred LINQ query, so the list is re-evaluated on every enumeration. Each call
    /// to UpdateProperties creates a new query object, which makes SetProperty see a different
    /// reference and raise a notification.
    /// </summary>
    public IEnumerable<SolbeLioMenuFlowProduct>? Products
    {
        get => _products;
        private set => SetProperty(ref _products, value);
    }

    private bool _canAddMore;

    public bool CanAddMore
    {
        get => _canAddMore;
        private set => SetProperty(ref _canAddMore, value);
    }

    public ICommand AddCustomizableProductCommand { get; }
    public RelayCommand<SolbeLioMenuFlowProduct> IncreaseProductQuantityCommand { get; }
    public RelayCommand<SolbeLioMenuFlowProduct> DecreaseProductQuantityCommand { get; }
    public RelayCommand<SolbeLioMenuFlowProduct> RemoveProductCommand { get; }
    public AsyncRelayCommand<SolbeLioMenuFlowProduct> EditCommand { get; }



    public MenuFlowMultiSelectViewModel(IAppNavigationService navigationService, IPopupService popupService) 
        : base(navigationService, popupService)
    {
        AddCustomizableProductCommand = new AsyncRelayCommand(OnAddCustomizableProductAsync);
        IncreaseProductQuantityCommand = new RelayCommand<SolbeLioMenuFlowProduct>(OnIncreaseProductQuantityCommand);
        DecreaseProductQuantityCommand = new RelayCommand<SolbeLioMenuFlowProduct>(OnDecreaseProductQuantityCommand);
        RemoveProductCommand = new RelayCommand<SolbeLioMenuFlowProduct>(OnRemoveProductCommand);
        EditCommand = new AsyncRelayCommand<SolbeLioMenuFlowProduct>(OnEditCommandAsync);
    }

    public async Task InitializeAsync(MenuFlowMultiSelectNavigationModel navigationData)
    {
        _pageModel = navigationData.PageModel;
        _product = navigationData.Product;
        _menuFlow = navigationData.MenuFlow;
        UpdateProperties();
        // All the work is synchronous; awaiting Task.CompletedTask only satisfies the async
        // signature.
        await Task.CompletedTask;
    }

    private void OnIncreaseProductQuantityCommand(SolbeLioMenuFlowProduct? product)
    {
        // After changing the quantity, the handler refreshes Products and CanAddMore so the list
        // and the add option match the new totals.
        _menuFlow!.IncreaseProductQuantity(_pageModel!, product!, 1);
        UpdateProperties();
    }

    private void OnDecreaseProductQuantityCommand(SolbeLioMenuFlowProduct? product)
    {
        _menuFlow!.DecreaseProductQuantity(_pageModel!, product!);
        UpdateProperties();
    }

    private void OnRemoveProductCommand(SolbeLioMenuFlowProduct? product)
    {
        _menuFlow!.RemoveSelectedProduct(_pageModel!, product!);
        UpdateProperties();
    }

    private async Task OnEditCommandAsync(SolbeLioMenuFlowProduct? product)
    {
        await _popupService.ShowPopupAsync<MenuFlowProductCustomisationViewModel, MenuFlowProductCustomisationNavigationModel>(
            new MenuFlowProductCustomisationNavigationModel(_pageModel!, product!, _menuFlow!, true));

        // Refreshes after the customisation popup closes, because that popup can change the page's
        // selected products.
        UpdateProperties();
    }

    private async Task OnAddCustomizableProductAsync()
    {
        // The page is checked before the popup opens; when it refuses one more unit, nothing
        // happens.
        if (!_pageModel!.CanIncreaseProductQuantity(_product!, 1))
        {
            return;
        }

        await _popupService.ShowPopupAsync<MenuFlowProductCustomisationViewModel, MenuFlowProductCustomisationNavigationModel>(
            new MenuFlowProductCustomisationNavigationModel(_pageModel!, _product!, _menuFlow!, false));

        UpdateProperties();
    }

    private void UpdateProperties()
    {
        // Lists every selected entry on the page that shares this product's Id and excludes all
        // other products.
        Products = _pageModel!.SelectedProducts.OfType<SolbeLioMenuFlowProduct>().Where(product => product.Id == _product!.Id);
        // With a MaximumQuantity of 3 and entries of quantity 1 and 1, the sum is 2 < 3, so
        // CanAddMore is true if the page also accepts one more; at a sum of 3 it is false. When
        // there is no maximum, the page alone decides.
        CanAddMore = (!_product!.MaximumQuantity.HasValue || Products.Sum(product => product.Quantity) < _product.MaximumQuantity) && _pageModel.CanAddMoreProducts(1);
    }
}
