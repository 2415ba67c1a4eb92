/*
 * Relays ordering-page activity to outside listeners through public events. The constructor builds
 * the XAML view, hooks the cancellation relay, and then makes the control its own binding context.
 * Cart-ready, submit and cancel notifications are raised with this control as sender. The two
 * animation handlers instead pass on the sender and arguments they receive unchanged. Order
 * cancellations reported by OrderSubmitPageHelper are forwarded as this control's OrderCancelled
 * event.
 */
using ApiService.Core.Attributes;
using ApiService.Core.Extensions;
using BusinessLogic.Core.Enums.Ordering;
using BusinessLogic.Core.Interfaces;
using Flurl;
using NORRATEC.Interfaces;
using NORRATEC.Services.Interfaces.Maui;
using System;
using SolbeLio.Core.Collections.Concurrent.Extensions;
using SolbeLio.Core.Helpers;
using SolbeLio.CoreModule.Models.Events;
using SolbeLio.Maui.OrderingModule.Helpers;
using SolbeLio.Maui.PopUps;
using SolbeLio.OrderingModule.Models.New.OrderNew.CustomizedMenu;
using SolbeLio.OrderingModule.Models.OnlineMenu;
using MITAREL.Core.Collections.Common;
using SolbeLio.Maui.OrderingModule.Components.OrderPage.OrderActionBar;
using SolbeLio.Maui.OrderingModule.Helpers.Fitness;
using SolbeLio.Maui.RecommendedItems;
using SolbeLio.OrderingModule.DesignModels;
using SolbeLio.OrderingModule.Interfaces;

namespace SolbeLio.Maui.OrderingModule.Components.OrderPage;

public partial class MasterPageContent
{
    #region Ioc container

    public IOrderingSessionDataRepository? OrderSessionDataRepository { get; private set; }

    #endregion

    #region Events definition service 

    public event EventHandler<OrderPageCartReadyEventArgs>? OrderPageCartReady;
    public event EventHandler? OrderPageContentChanged;
    public event EventHandler? OrderPageScrolled;
    public event EventHandler? OrderSubmitted;
    public event EventHandler<OrderCancelledEventArgs>? OrderCancelled;
    public event EventHandler? ScanQrCodeTapped;
    public event EventHandler? CartFoldUnfoldTapped;
    public event EventHandler? CartButtonTapped;
    public event EventHandler? MenusOrProductsCollectionAnimationStarted;
    public event EventHandler? MenusOrProductsCollectionAnimationCompleted;
    public event EventHandler? CartHighlightAnimationStarted;
    public event EventHandler? CartHighlightAnimationCompleted;

    #endregion

    #region Events subscription service 

    /// <summary>
    /// Runs from the constructor, so the cancellation relay is attached before the page can be
    /// shown.
    /// </summary>
    private void InternalServicesBootstrap()
    {
        SubscribeOrderingServicesEvents();
    }

    #endregion

    #region Coammnds

    public IAsyncCommand? RefreshOrderingControlsLayoutCommand { get; private set; }

    #endregion

    #region Attributes

    private bool _isPageLoaded = false;
    private bool _isPageAppearing = false;
    private bool _isPageDisappearing = false;
    private ButtonsContainer? _buttonsContainer { get; }

    #endregion

    #region Properties

    #endregion


    #region Constructors

    public MasterPageContent()
    {
        InitializeComponent();

        // Placed after InitializeComponent and before the binding context is set, so the relay
        // exists before any binding runs.
        InternalServicesBootstrap();

        // XAML bindings resolve against this control's own members, such as
        // RefreshOrderingControlsLayoutCommand.
        BindingContext = this;
    }

    #endregion
        
    #region Public API 

    #region Health disclaimer service



    #endregion



    #endregion

    #region Events handling

    #region Events raising

    /// <summary>
    /// Public and shaped like an ordinary event handler, so it can be attached directly to an
    /// animation event; the original sender is forwarded rather than this control.
    /// </summary>
    public void OnMenusOrProductsCollectionAnimationStarted(object? sender, EventArgs e)
    {
        MenusOrProductsCollectionAnimationStarted?.Invoke(sender, e);
    }

    public void OnMenusOrProductsCollectionAnimationCompleted(object? sender, EventArgs e)
    {
        MenusOrProductsCollectionAnimationCompleted?.Invoke(sender, e);
    }

    /// <summary>
    /// With no subscribers the null-conditional call does nothing.
    /// </summary>
    private void OnOrderPageCartReady(OrderPageCartReadyEventArgs eventargs)
    {
        OrderPageCartReady?.Invoke(this, eventargs);
    }

    private void OnOrderSubmittedRaised()
    {
        OrderSubmitted?.Invoke(this, EventArgs.Empty);
    }

    private void OnOrderCancelledRaised(OrderCancelledEventArgs eventArgs)
    {
        OrderCancelled?.Invoke(this, eventArgs);
    }

    #endregion

    #region Events subscription

    /// <summary>
    /// Detaching before attaching keeps a single subscription if this runs more than once, so one
    /// cancellation is not relayed twice.
    /// </summary>
    private void SubscribeOrderingServicesEvents()
    {
        OrderSubmitPageHelper.OrderCancelled -= OnOrderCancelledRaised;
        OrderSubmitPageHelper.OrderCancelled += OnOrderCancelledRaised;
    } 

    #endregion

    #endregion


    #region Helper methods

    #endregion

    #region Commands helper methods

    #endregion

    #region TBF

    #endregion
}
