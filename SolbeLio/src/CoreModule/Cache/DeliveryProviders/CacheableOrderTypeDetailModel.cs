/*
 * Cached detail field of an order type, copied from an OrderTypeDetailModel: its id, OrderTypeId,
 * customer-facing texts, data type, required flag and display index. It does not derive from
 * CacheableItem, so it has no id or timestamp of its own and is kept inside
 * CacheableOrderTypeModel.Details.
 */
using ApiService.DTO.OnlineOrder;
using System;
using SolbeLio.CoreModule.Models.DeliveryProviders;

namespace SolbeLio.CoreModule.Cache.DeliveryProviders;

public class CacheableOrderTypeDetailModel
{
    public int Id { get; set; }

    public int OrderTypeId { get; set; }

    public string CustomerFriendlyName { get; set; }

    public string CustomerFriendlyDescription { get; set; }

    public OrderTypeDetailDataType DataType { get; set; }

    public bool IsRequired { get; set; }

    /// <summary>
    /// A byte?, so the index is null or lies in 0 to 255.
    /// </summary>
    public byte? DisplayIndex { get; set; }

    /// <summary>
    /// For LiteDB serialization purposes only
    /// </summary>
    [Obsolete("For LiteDB serialization purposes only")]
    public CacheableOrderTypeDetailModel()
    {
    }

    public CacheableOrderTypeDetailModel(OrderTypeDetailModel orderTypeDetailModel)
    {
        Id = orderTypeDetailModel.Id;
        OrderTypeId = orderTypeDetailModel.OrderTypeId;
        CustomerFriendlyDescription = orderTypeDetailModel.CustomerFriendlyDescription;
        CustomerFriendlyName = orderTypeDetailModel.CustomerFriendlyName;
        DataType = orderTypeDetailModel.DataType;
        IsRequired = orderTypeDetailModel.IsRequired;
        DisplayIndex = orderTypeDetailModel.DisplayIndex;
    }
}
