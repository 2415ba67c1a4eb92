/*
 * Drives the product popup both for adding a menu item as a new product and for editing a product
 * already in the cart. InitializeAsync picks the path. For an existing product, a copy becomes the
 * working Product and the original is kept for the later cart replacement. For a menu item, its
 * summary fields are shown at once and the full product is then loaded from the product service.
 * In the new-item path, the Product change that starts the view's animation is raised only after
 * both a product has been set and the popup has been reported as shown. Add and save put the
 * working product into the current order's cart and close the popup.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using ApiService.DTO.Dietary;
using ApiService.DTO.Energy;
using BusinessLogic.Core.Extensions;
using BusinessLogic.Core.Models;
using CommunityToolkit.Mvvm.Input;
using NORRATEC.Mvvm.Interfaces;
using NORRATEC.Mvvm.Models;
using SolbeLio.CommonModule.Enums;
using SolbeLio.CoreModule.Enums;
using SolbeLio.CoreModule.Interfaces;
using SolbeLio.CoreModule.Interfaces.Services;
using SolbeLio.CoreModule.Resources;
using SolbeLio.OrderingModule.Enums;
using SolbeLio.OrderingModule.Interfaces;
using SolbeLio.OrderingModule.Models;
using SolbeLio.OrderingModule.Models.OnlineMenu;
using SolbeLio.OrderingModule.Models.Product;
using SolbeLio.OrderingModule.NavigationModels;
using MITAREL.Agnostics.Extensions;
using MITAREL.Analytics.Abstractions.Interfaces;
using MITAREL.Analytics.Abstractions.Models.Events;
using MITAREL.Core.Abstractions.Enums;
using MITAREL.Core.Abstractions.Interfaces;
using MITAREL.Core.Abstractions.Subjects;

namespace SolbeLio.OrderingModule.ViewModels;

public sealed class ProductViewModel : ProductCustomisationViewModelBase,
                                       IInitializeWith<ProductNavigationModel>, IDisposable
{
    private readonly CompositeDisposable _disposable;
    private readonly ISolbeLioProductService _productService;
    private readonly IAsyncHelper _asyncHelper;
    private readonly SolbeLioCurrentOrder _currentOrder;
    /// <summary>
    /// Emits every product assigned through InternalSetProduct. The new-item path combines it with
    /// PopupShownSubject.
    /// </summary>
    private readonly MitarelSubject<SolbeLioProduct> _productSetSubject;
    private readonly IMitarelAnalyticsService _mitarelAnalyticsService;
    private readonly ISolbeLioInstanceSettings _solbeLioInstanceSettings;
    private readonly INotificationToasterManager _notificationToasterManager;

    private bool _isDisposed;

    /// <summary>
    /// The cart item being edited. It is set only in the edit path and used by the save command to
    /// find what to replace; it stays null for new items.
    /// </summary>
    private SolbeLioProduct? _originalProduct;

    public bool ShouldShowAverageDailyIntake { get; }

    public bool ShouldAllowSpecialInstructions { get; }

    /// <summary>
    /// Public input to the view model. The new-item path waits for a true value here, alongside a
    /// non-null product, before raising the Product change.
    /// </summary>
    public MitarelSubject<bool> PopupShownSubject { get; }

    private ItemPopupMode _mode;

    public ItemPopupMode Mode
    {
        get => _mode;
        private set => SetProperty(ref _mode, value);
    }

    private NorratecImageSource? _image;

    public NorratecImageSource? Image
    {
        get => _image;
        private set => SetProperty(ref _image, value);
    }

    private string? _productName;

    public string? ProductName
    {
        get => _productName;
        private set => SetProperty(ref _productName, value);
    }

    private string? _productDescription;

    public string? ProductDescription
    {
        get => _productDescription;
        private set => SetProperty(ref _productDescription, value);
    }

    private EnergyModel _energyModel;

    public EnergyModel EnergyModel
    {
        get => _energyModel;
        private set => SetProperty(ref _energyModel, value);
    }

    private IReadOnlyList<DietaryTag>? _dietaryTags;

    public IReadOnlyList<DietaryTag>? DietaryTags
    {
        get => _dietaryTags;
        private set => SetProperty(ref _dietaryTags, value);
    }

    public ICommand AddToOrderCommand { get; }

    public ICommand SaveEditedProductCommand { get; }

    public ProductViewModel(IAppNavigationService navigationService, IPopupService popupService,
                            ISolbeLioProductService productService, IAsyncHelper asyncHelper,
                            SolbeLioCurrentOrder currentOrder, ISolbeLioInstanceSettings instanceSettings,
                            IMitarelAnalyticsService mitarelAnalyticsService,
                            ISolbeLioInstanceSettings solbeLioInstanceSettings,
                            INotificationToasterManager notificationToasterManager) :
        base(navigationService, popupService)
    {
        _productService = productService;
        _asyncHelper = asyncHelper;
        _currentOrder = currentOrder;
        _mitarelAnalyticsService = mitarelAnalyticsService;
        _solbeLioInstanceSettings = solbeLioInstanceSettings;
        _notificationToasterManager = notificationToasterManager;

        // Both display flags come from instanceSettings, while the currency code used for
        // analytics is read from solbeLioInstanceSettings.
        ShouldShowAverageDailyIntake = instanceSettings.ShouldProductsShowAverageDailyIntake;
        ShouldAllowSpecialInstructions = instanceSettings.ShouldProductsAllowSpecialInstructions;

        _disposable = new CompositeDisposable();
        _productSetSubject = new MitarelSubject<SolbeLioProduct>();
        PopupShownSubject = new MitarelSubject<bool>();
        // Registering both subjects here means Dispose releases them together with the
        // subscription added in GetProductAsync.
        _disposable.Add(_productSetSubject);
        _disposable.Add(PopupShownSubject);

        // Both commands are gated on Product.IsSubmittable and cannot execute while Product is
        // still null.
        AddToOrderCommand = new RelayCommand(OnAddToOrderCommand, () => Product?.IsSubmittable == true);
        SaveEditedProductCommand = new RelayCommand(OnSaveEditedProductCommand, () => Product?.IsSubmittable == true);
    }

    public async Task InitializeAsync(ProductNavigationModel navigationModel)
    {
        // Whether Product is present decides the mode. When it is absent, MenuItem is assumed
        // non-null, as the null-forgiving operator shows.
        if (navigationModel.Product != null)
        {
            SetProduct(navigationModel);
        }
        else
        {
            await GetProductAsync(navigationModel.MenuItem!);
        }
    }

    private void SetProduct(ProductNavigationModel navigationModel)
    {
        Mode = navigationModel.Mode;
        _originalProduct = navigationModel.Product!;

        // The working product is a copy cast back to SolbeLioProduct, and _originalProduct keeps
        // the reference that ReplaceItemWith looks for in the cart.
        InternalSetProduct((SolbeLioProduct)_originalProduct.Copy(false));

        // Bindings will default to null if not informed otherwise
        OnPropertyChanged(nameof(Product));
        // In edit mode the summary properties are read from the product itself; the new-item path
        // fills them from the menu item instead.
        Image = Product.Image;
        ProductName = Product.Name;
        ProductDescription = Product.Description;
        EnergyModel = Product.EnergyModel;
        DietaryTags = Product.DietaryTags.ToReadOnlyList();
    }

    private async Task GetProductAsync(SolbeLioOnlineMenuItemModel menuItem)
    {
        Mode = ItemPopupMode.New;

        // CombineLatest emits only after both subjects have produced a value, and then on each
        // later value from either. Where lets through only pairs with a non-null product and a
        // true shown flag. For example, if the popup is shown first and the product arrives later,
        // one emission occurs when the product arrives.
        _productSetSubject
            .CombineLatest(PopupShownSubject, (product, isPopupShown) => product is not null && isPopupShown)
            .Where(latest => latest)
            .Subscribe(_ => _asyncHelper.FireAndForget(() =>
                {
                    // Setting this property triggers the animation
                    // It cannot be set until both this property is set and the popup is shown
                    OnPropertyChanged(nameof(Product));
                }))
            .DisposeWith(_disposable);

        // These fields are set before the load so the popup has content while the full product is
        // fetched.
        ProductName = menuItem.ProductName;
        ProductDescription = menuItem.Description;
        EnergyModel = menuItem.EnergyModel;
        DietaryTags = menuItem.DietaryTags.ToReadOnlyList();
        Image = menuItem.Image;

        SolbeLioProduct? foundProduct = await _productService.GetProductWithIngredientsAsync(_currentOrder.Location.LocationNo, menuItem,
            _cancellationToken);

        // When cancellation is requested, the method returns without setting a product, closing
        // the popup or logging analytics.
        if (_cancellationToken.IsCancellationRequested)
        {
            return;
        }

        // A missing product closes the popup and shows a generic error toast without awaiting it.
        if (foundProduct is null)
        {
            ClosePopup();
            _asyncHelper.FireTaskAndForget(() =>
                _notificationToasterManager.ShowNotificationAsync(ToasterState.Error, TextResources.GenericErrorText));
            return;
        }

        // Quantity is set before the product is published, so subscribers and the analytics event
        // below see it.
        foundProduct.Quantity = 1;

        InternalSetProduct(foundProduct);

        // Logs a view-item event with the product's total price, the instance currency code and a
        // one-item sequence built with Yield.
        _mitarelAnalyticsService.LogEvent(new ViewItemMitarelAnalyticsEvent(Product.TotalPrice, _solbeLioInstanceSettings.CurrencyCode,Product.ToMitarelAnalyticsEventItemModel(_currentOrder.Location.LocationNo).Yield()));
    }

    private void InternalSetProduct(SolbeLioProduct product)
    {
        // Product must be assigned before OnNext so that any subscriber reading Product sees the
        // new value.
        Product = product;
        _productSetSubject.OnNext(Product);
    }

    private void OnAddToOrderCommand()
    {
        // In the new-item path the loaded product itself is added to the cart.
        _currentOrder.Cart.Add(Product);

        ClosePopup();
    }

    private void OnSaveEditedProductCommand()
    {
        // Replaces the original cart item with the edited copy. This assumes the edit path ran,
        // since _originalProduct is null otherwise.
        _currentOrder.Cart.ReplaceItemWith(_originalProduct!, Product);

        ClosePopup();
    }

    #region IDisposable

    private void Dispose(bool disposing)
    {
        // The guard makes repeated Dispose calls no-ops.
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
        // Do not change this code. Put cleanup code in 'Dispose(bool disposing)' method
        Dispose(disposing: true);
    }

    #endregion
}
