/*
 * Tracks an online order after it has been placed, holding the order, its type, seat or table,
 * pickup dates and transaction details, and estimating a progress fraction and status from the
 * order time and the desired pickup time. It is built either from a freshly placed order plus the
 * current ordering session, or from a cached snapshot. Both constructors compute a description and
 * call RefreshCurrentProgress once. Callers call RefreshCurrentProgress again to move progress and
 * status forward, and once progress reaches 1 it no longer changes. Mutable properties are set
 * through the base class's SetProperty.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using ApiService.DTO.OnlineOrder;
using BusinessLogic.Core.Models;
using NORRATEC.Extensions;
using MITAREL.Agnostics.BaseObjects;
using SolbeLio.CommonModule.Enums;
using SolbeLio.CoreModule.Cache;
using SolbeLio.CoreModule.Enums;
using SolbeLio.CoreModule.Extensions;
using SolbeLio.OrderingModule.Models;

namespace SolbeLio.CoreModule.Models;

public class CurrentlyPlacedOrder : NotifyPropertyChanged
{
    public OnlineOrderBusinessModel OnlineOrder { get; }
    public string Description { get; }
    public NorratecOrderTypeModel OrderType { get; }
    public int? TableNo { get; }
    public bool IsDeliveryOrder => OrderType.Category == ApiService.DTO.Enums.OrderTypeCategory.Delivery;
    public string DeliveryAddress => OnlineOrder.GetDeliveryAddressString();
    public string ShortDeliveryAddress => OnlineOrder.GetDeliveryAddressString(false);
    /// <summary>
    /// Recomputed on every read; see GetTimeUntilPickup for what it actually measures.
    /// </summary>
    public TimeSpan TimeLeftUntilPickup => GetTimeUntilPickup();
    public IEnumerable<OnlineOrderItemModel> ItemsWithoutMenuFlowItems => OnlineOrder.GetItemsWithoutMenuFlowItems();

    private NorratecSeatPositionModel _selectedSeatPosition;
    public NorratecSeatPositionModel SelectedSeatPosition
    {
        get => _selectedSeatPosition;
        set => SetProperty(ref _selectedSeatPosition, value);
    }

    private SolbeLioLocationModel _location;
    public SolbeLioLocationModel Location
    {
        get => _location;
        set => SetProperty(ref _location, value);
    }
    
    private double _currentProgress;
    public double CurrentProgress
    {
        get => _currentProgress;
        private set => SetProperty(ref _currentProgress, value);
    }
    
    private int? _queuePosition;
    public int? QueuePosition
    {
        get => _queuePosition;
        set => SetProperty(ref _queuePosition, value);
    }
    
    private OrderStatus _orderStatus;
    public OrderStatus OrderStatus
    {
        get => _orderStatus;
        private set => SetProperty(ref _orderStatus, value);
    }
    
    private DateTime? _desiredPickupDate;
    public DateTime? DesiredPickupDate
    {
        get => _desiredPickupDate;
        set => SetProperty(ref _desiredPickupDate, value);
    }
    
    private DateTime? _actualPickupDate;
    public DateTime? ActualPickupDate
    {
        get => _actualPickupDate;
        set => SetProperty(ref _actualPickupDate, value);
    }

    private Guid _transactionId;
    public Guid TransactionId
    {
        get => _transactionId;
        set => SetProperty(ref _transactionId, value);
    }

    private TransactionStatus _transactionStatus;
    public TransactionStatus TransactionStatus
    {
        get => _transactionStatus;
        set => SetProperty(ref _transactionStatus, value);
    }

    private string _trackingUrl;
    public string TrackingUrl
    {
        get => _trackingUrl;
        set => SetProperty(ref _trackingUrl, value);
    }

    private bool _wasArrivalMessageSent;
    public bool WasArrivalMessageSent
    {
        get => _wasArrivalMessageSent;
        set => SetProperty(ref _wasArrivalMessageSent, value);
    }

    public CurrentlyPlacedOrder(OnlineOrderBusinessModel onlineOrder, SolbeLioCurrentOrder currentOrder)
    {
        OnlineOrder = onlineOrder;
        OrderType = currentOrder.OrderType;
        SelectedSeatPosition = currentOrder.SeatPosition;
        TableNo = currentOrder.TableNo;
        DesiredPickupDate = onlineOrder.DesiredPickUpDate;
        // Computed once, so later changes to the order's items are not reflected in Description.
        Description = GetDescription(OnlineOrder);

        // If either date is missing, this returns early and OrderStatus keeps its default value.
        RefreshCurrentProgress();
    }

    public CurrentlyPlacedOrder(CacheableCurrentlyPlacedOrder cacheableCurrentlyPlacedOrder)
    {
        OnlineOrder = cacheableCurrentlyPlacedOrder.OnlineOrderBusinessModel;
        TransactionId = cacheableCurrentlyPlacedOrder.TransactionId;
        TransactionStatus = cacheableCurrentlyPlacedOrder.TransactionStatus;
        DesiredPickupDate = cacheableCurrentlyPlacedOrder.DesiredPickupDate;
        OrderType = new NorratecOrderTypeModel(cacheableCurrentlyPlacedOrder.OrderType);
        // Only a non-null cached seat position is wrapped; otherwise the property stays null.
        SelectedSeatPosition = cacheableCurrentlyPlacedOrder.SelectedSeatPosition != null ? new NorratecSeatPositionModel(cacheableCurrentlyPlacedOrder.SelectedSeatPosition) : null;
        TableNo = cacheableCurrentlyPlacedOrder.TableNo;
        TrackingUrl = cacheableCurrentlyPlacedOrder.TrackingUrl;
        WasArrivalMessageSent = cacheableCurrentlyPlacedOrder.WasArrivalMessageSent;
        Description = GetDescription(OnlineOrder);

        RefreshCurrentProgress();
    }

    /// <summary>
    /// The window from ordering to pickup is stretched by 25% and ends at the desired pickup time,
    /// so progress is already 0.2 when the order is placed. Example: ordered 12:00, pickup 12:20
    /// gives a 25-minute window starting at 11:55; at 12:10 progress is 15/25 = 0.6, and from 12:20
    /// on it is 1.
    /// </summary>
    public void RefreshCurrentProgress()
    {
        // Once progress has reached 1 it is frozen, and missing dates leave both progress and
        // status untouched.
        if (CurrentProgress >= 1 || !OnlineOrder.OrderedDate.HasValue || !DesiredPickupDate.HasValue)
        {
            return;
        }

        var totalTimeForProgress = (DesiredPickupDate.Value - OnlineOrder.OrderedDate.Value) * 1.25; //25% extra
        var startingDateForProgress = DesiredPickupDate.Value - totalTimeForProgress;
        var passedTime = DateTime.Now - startingDateForProgress;

        // Dividing one TimeSpan by another yields a double, and the result is capped at 1.
        CurrentProgress = passedTime > totalTimeForProgress ? 1 : passedTime / totalTimeForProgress;
        RefreshOrderStatus();
    }

    /// <summary>
    /// Measures from OrderedDate to DesiredPickupDate, not from the current time. The result is
    /// zero when either date is missing and at least one minute otherwise; for example, a 30-second
    /// gap returns one minute.
    /// </summary>
    private TimeSpan GetTimeUntilPickup()
    {
        if (!OnlineOrder.OrderedDate.HasValue || !DesiredPickupDate.HasValue)
        {
            return TimeSpan.Zero;
        }

        var timeLeft = DesiredPickupDate.Value - OnlineOrder.OrderedDate.Value;

        return timeLeft > TimeSpan.FromMinutes(1) ? timeLeft : TimeSpan.FromMinutes(1);
    }

    /// <summary>
    /// Maps progress to status in quarters: 0.2 gives Received, 0.6 gives InProgress, and 1 gives
    /// Ready.
    /// </summary>
    private void RefreshOrderStatus()
    {
        OrderStatus = CurrentProgress switch
        {
            < 0.25 => OrderStatus.Received,
            < 0.5 => OrderStatus.SentToKitchen,
            < 0.75 => OrderStatus.InProgress,
            < 1 => OrderStatus.WrappingUp,
            _ => OrderStatus.Ready
        };
    }

    /// <summary>
    /// Lists menu-flow activations first and then visible products, for example "3 items: 2 Burger
    /// Menu, 1 Cola". Hidden products are left out of both the count and the list, and null
    /// activations count as none. Exactly one item uses the singular "item", and an empty order
    /// yields "0 items: ".
    /// </summary>
    private static string GetDescription(OnlineOrderBusinessModel onlineOrder)
    {
        var products = onlineOrder
            .GetItemsWithoutMenuFlowItems()
            .Where(item => !item.IsHiddenFromUser)
            .ToList();

        var menuFlows = onlineOrder.MenuFlowActivations?.ToList() ?? new List<OnlineOrderMenuFlowActivation>();
        
        var items = products.Sum(product => product.Quantity) + menuFlows.Sum(menuFlow => menuFlow.Quantity);
        var items1 = menuFlows.Select(menuFlow => $"{menuFlow.Quantity} {menuFlow.DisplayName}");
        var items2 = products.Select(product => $"{product.Quantity} {product.DisplayName}");
        var items3 = items1.Concat(items2);

        return $"{items} item{(items == 1 ? string.Empty : "s")}: {string.Join(", ", items3)}";
    }
}
