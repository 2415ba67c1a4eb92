/*
 * Cached surcharge of an order type. It copies the id, customer-facing texts, display index,
 * visibility, product id, Plu and value from an OrderSurchargeModel. It does not derive from
 * CacheableItem, so it has no LiteDB id or timestamp of its own and is stored inside
 * CacheableOrderTypeModel.Surcharges.
 */
using SolbeLio.CoreModule.Models.DeliveryProviders;
using System;

namespace SolbeLio.CoreModule.Cache.DeliveryProviders;

public class CacheableOrderSurchargeModel
{
    public int Id { get; set; }

    public string CustomerFriendlyName { get; set; }

    public string CustomerFriendlyDescription { get; set; }

    /// <summary>
    /// A byte?, so the index is null or lies in 0 to 255.
    /// </summary>
    public byte? DisplayIndex { get; set; }

    public bool IsVisibleForCustomer { get; set; }

    public long ProductId { get; set; }

    public long Plu { get; set; }

    public decimal Value { get; set; }

    /// <summary>
    /// For LiteDB serialization purposes only
    /// </summary>
    [Obsolete("For LiteDB serialization purposes only")]
    public CacheableOrderSurchargeModel()
    {
    }

    public CacheableOrderSurchargeModel(OrderSurchargeModel orderSurchargeModel)
    {
        Id = orderSurchargeModel.Id;
        CustomerFriendlyName = orderSurchargeModel.CustomerFriendlyName;
        CustomerFriendlyDescription = orderSurchargeModel.CustomerFriendlyDescription;
        DisplayIndex = orderSurchargeModel.DisplayIndex;
        IsVisibleForCustomer = orderSurchargeModel.IsVisibleForCustomer;
        ProductId = orderSurchargeModel.ProductId;
        Plu = orderSurchargeModel.Plu;
        Value = orderSurchargeModel.Value;
    }
}
