/*
 * Cached disclaimer of an order type. It copies the id, customer-facing name and description,
 * required flag and display index from an OrderDisclaimerModel; instances sit in
 * CacheableOrderTypeModel.Disclaimers.
 */
using System;
using SolbeLio.CoreModule.Models.DeliveryProviders;

namespace SolbeLio.CoreModule.Cache.DeliveryProviders;

public class CacheableOrderDisclaimerModel : CacheableItem
{
    public int Id { get; set; }
    public string CustomerFriendlyName { get; set; }

    public string CustomerFriendlyDescription { get; set; }

    public bool IsRequired { get; set; }

    /// <summary>
    /// A nullable int here, while the surcharge and detail models use a nullable byte for their
    /// display index.
    /// </summary>
    public int? DisplayIndex { get; set; }

    /// <summary>
    /// For LiteDB serialization purposes only
    /// </summary>
    [Obsolete("For LiteDB serialization purposes only")]
    public CacheableOrderDisclaimerModel()
    {
    }

    public CacheableOrderDisclaimerModel(OrderDisclaimerModel orderDisclaimerModel)
    {
        Id = orderDisclaimerModel.Id;
        CustomerFriendlyDescription = orderDisclaimerModel.CustomerFriendlyDescription;
        CustomerFriendlyName = orderDisclaimerModel.CustomerFriendlyName;
        IsRequired = orderDisclaimerModel.IsRequired;
        DisplayIndex = orderDisclaimerModel.DisplayIndex;
    }
}
