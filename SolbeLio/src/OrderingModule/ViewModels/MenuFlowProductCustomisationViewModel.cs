/*
 * Drives the customisation popup for one product inside a menu flow, which the caller either adds
 * as a new choice or edits in place of an existing one. `InitializeAsync` must run first: it
 * stores the page, the menu flow and the edit flag, and fetches the product's ingredients when
 * they are missing. `InternalSetProduct` then works on a copy of the product and pushes it to a
 * subject. That subject is combined with `PopupShownSubject` so the view is told about `Product`
 * only once the popup is visible. `AddToOrderCommand` writes the copy back into the menu flow with
 * quantity 1 and closes the popup.
 */
using System;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using CommunityToolkit.Mvvm.Input;
using NORRATEC.Mvvm.Interfaces;
using SolbeLio.OrderingModule.Interfaces;
using SolbeLio.OrderingModule.Models;
using SolbeLio.OrderingModule.NavigationModels;
using MITAREL.Core.Abstractions.Subjects;

namespace SolbeLio.OrderingModule.ViewModels;

public sealed class
    MenuFlowProductCustomisationViewModel : ProductCustomisationViewModelBase,
    IInitializeWith<MenuFlowProductCustomisationNavigationModel>, IDisposable
{
    private readonly CompositeDisposable _disposable;
    private readonly ISolbeLioProductService _solbeLioProductService;
    private readonly SolbeLioCurrentOrder _currentOrder;
    private readonly MitarelSubject<SolbeLio.OrderingModule.Models.Product.SolbeLioProduct> _productSetSubject;
    private bool _isDisposed;

    private SolbeLio.OrderingModule.Models.MenuFlow.SolbeLioMenuFlowPageModel? _pageModel;
    private SolbeLio.OrderingModule.Models.MenuFlow.SolbeLioMenuFlow? _menuFlow;
    private SolbeLio.OrderingModule.Models.MenuFlow.SolbeLioMenuFlowProduct? _menuFlowProduct;
    /// <summary>
    /// In edit mode this holds the selection already in the menu flow, so it can be removed before
    /// the edited copy replaces it. It is null when adding.
    /// </summary>
    private SolbeLio.OrderingModule.Models.MenuFlow.SolbeLioMenuFlowProduct? _editedProduct;
    private bool _isEdit;

    public MitarelSubject<bool> PopupShownSubject { get; }

    public ICommand AddToOrderCommand { get; }

    public MenuFlowProductCustomisationViewModel(IAppNavigationService navigationService, IPopupService popupService,
        ISolbeLioProductService solbeLioProductService, SolbeLioCurrentOrder currentOrder) : base(navigationService, popupService)
    {
        _solbeLioProductService = solbeLioProductService;
        _currentOrder = currentOrder;

        _disposable = new CompositeDisposable();
        _productSetSubject = new MitarelSubject<SolbeLio.OrderingModule.Models.Product.SolbeLioProduct>();
        PopupShownSubject = new MitarelSubject<bool>();

        _disposable.Add(_productSetSubject);
        _disposable.Add(PopupShownSubject);

        AddToOrderCommand = new RelayCommand(OnAddToOrderCommand);

        SubscribeToObservables();
    }

    public async Task InitializeAsync(MenuFlowProductCustomisationNavigationModel navigationData)
    {
        // These fields are all read later by `OnAddToOrderCommand`, so this method must finish
        // before the command can run.
        _pageModel = navigationData.PageModel;
        _menuFlow = navigationData.MenuFlow;
        var product = navigationData.Product;
        _isEdit = navigationData.IsEdit;

        if (product.ProductWithIngredients == null)
        {
            await GetProductAsync(product);
        }
        else
        {
            InternalSetProduct(product);
        }
    }

    private void SubscribeToObservables()
    {
        // `CombineLatest` waits until both subjects have emitted at least once. After that, every
        // later product or popup-shown value where both conditions hold raises `Product` again.
        _productSetSubject
            .CombineLatest(PopupShownSubject, (product, isPopupShown) => product != null && isPopupShown)
            .Where(isPopupShownAndHasProduct => isPopupShownAndHasProduct)
            .Subscribe(_ => OnPropertyChanged(nameof(Product)))
            .DisposeWith(_disposable);
    }

    private async Task GetProductAsync(SolbeLio.OrderingModule.Models.MenuFlow.SolbeLioMenuFlowProduct menuFlowProduct)
    {
        // If the request fails or returns anything other than a `SolbeLioProduct`, the popup
        // closes and nothing is set.
        var productResult = await _solbeLioProductService.GetProductWithIngredientsAsync(_currentOrder.Location.LocationNo, menuFlowProduct, _cancellationToken);
        if (productResult is not SolbeLio.OrderingModule.Models.Product.SolbeLioProduct product)
        {
            ClosePopup.Invoke();
            return;
        }

        menuFlowProduct.SetProductWithIngredients(product);
        InternalSetProduct(menuFlowProduct);
    }

    private void InternalSetProduct(SolbeLio.OrderingModule.Models.MenuFlow.SolbeLioMenuFlowProduct menuFlowProduct)
    {
        // Guards against a late result arriving after disposal, when the subject it would push to
        // is already disposed.
        if (_isDisposed || menuFlowProduct == null)
        {
            return;
        }

        if (_isEdit)
        {
            _editedProduct = menuFlowProduct;
            _menuFlowProduct = (SolbeLio.OrderingModule.Models.MenuFlow.SolbeLioMenuFlowProduct)menuFlowProduct.Copy(false);
        }
        else
        {
            _editedProduct = null;
            _menuFlowProduct = (SolbeLio.OrderingModule.Models.MenuFlow.SolbeLioMenuFlowProduct)menuFlowProduct.Copy(true);
        }

        Product = _menuFlowProduct.ProductWithIngredients as SolbeLio.OrderingModule.Models.Product.SolbeLioProduct;
        _productSetSubject.OnNext(Product! as SolbeLio.OrderingModule.Models.Product.SolbeLioProduct);
    }

    private void OnAddToOrderCommand()
    {
        // In edit mode the original selection is removed first, so the edited copy takes its place
        // instead of being added beside it.
        if (_isEdit)
        {
            _menuFlow!.RemoveSelectedProduct(_pageModel!, _editedProduct!);
        }

        // The copy's quantity is lowered by one (for example 1 becomes 0) before `SelectProduct`
        // adds it with quantity 1. A quantity already at 0 is left as is.
        if (_menuFlowProduct!.Quantity > 0)
        {
            _menuFlowProduct.DecreaseQuantity(1);
        }

        _menuFlow!.SelectProduct(_pageModel!, _menuFlowProduct, 1);
        ClosePopup();
    }

    /// <summary>
    /// `_isDisposed` is set even when `disposing` is false, so repeated calls do nothing and
    /// `InternalSetProduct` stops accepting products.
    /// </summary>
    private void Dispose(bool disposing)
    {
        if (_isDisposed)
        {
            return;
        }

        if (disposing)
        {
            _disposable.Dispose();
        }

        _isDisposed = true;
    }

    public void Dispose()
    {
        Dispose(true);
    }
}
