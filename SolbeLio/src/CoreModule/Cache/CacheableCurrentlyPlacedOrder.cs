/*
 * Snapshot of a placed order for local storage. The second constructor copies each field of a
 * CurrentlyPlacedOrder and wraps the order type and seat position in their cacheable forms.
 */
using JetBrains.Annotations;
using System;
using BusinessLogic.Core.Cache;
using ApiService.DTO.OnlineOrder;
using SolbeLio.CoreModule.Enums;
using SolbeLio.CoreModule.Models;

namespace SolbeLio.CoreModule.Cache;

public class CacheableCurrentlyPlacedOrder : CacheableItem
{
    public OnlineOrderBusinessModel OnlineOrderBusinessModel { get; set; }

    public CacheableNorratecOrderTypeModel OrderType { get; set; }

    /// <summary>
    /// Null when the placed order had no seat position; the constructor keeps null rather than
    /// wrapping it.
    /// </summary>
    [CanBeNull]
    public CacheableNorratecSeatPositionModel SelectedSeatPosition { get; set; }

    public int? TableNo { get; set; }

    public Guid TransactionId { get; set; }

    public DateTime? DesiredPickupDate { get; set; }

    public TransactionStatus TransactionStatus { get; set; }

    public string TrackingUrl { get; set; }

    public bool WasArrivalMessageSent { get; set; }

    /// <summary>
    /// For LiteDB serialization purposes only
    /// </summary>
    [Obsolete("For LiteDB serialization purposes only")]
    public CacheableCurrentlyPlacedOrder()
    {
    }

    public CacheableCurrentlyPlacedOrder(CurrentlyPlacedOrder currentlyPlacedOrder)
    {
        OnlineOrderBusinessModel = currentlyPlacedOrder.OnlineOrder;
        // The order type is wrapped rather than stored as is, so it is kept in its cacheable
        // shape; the online order itself is assigned directly.
        OrderType = new CacheableNorratecOrderTypeModel(currentlyPlacedOrder.OrderType);
        SelectedSeatPosition = currentlyPlacedOrder.SelectedSeatPosition != null
            ? new CacheableNorratecSeatPositionModel(currentlyPlacedOrder.SelectedSeatPosition)
            : null;
        TableNo = currentlyPlacedOrder.TableNo;
        TransactionStatus = currentlyPlacedOrder.TransactionStatus;
        TransactionId = currentlyPlacedOrder.TransactionId;
        DesiredPickupDate = currentlyPlacedOrder.DesiredPickupDate;
        TrackingUrl = currentlyPlacedOrder.TrackingUrl;
        WasArrivalMessageSent = currentlyPlacedOrder.WasArrivalMessageSent;
    }
}
