/*
 * Cached order type with its settings, detail fields, surcharges, disclaimers and post-order
 * instructions. The constructor copies scalar settings directly and maps each detail, surcharge
 * and disclaimer to its cacheable form; these three collections stay null when the source has
 * none. Future-ordering day limits, minimum order value and delivery provider are nullable and are
 * copied as they are.
 */
using ApiService.DTO.Enums;
using System;
using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;
using SolbeLio.CoreModule.Models.DeliveryProviders;

namespace SolbeLio.CoreModule.Cache.DeliveryProviders;

public class CacheableOrderTypeModel : CacheableItem
{
    public int Id { get; set; }

    public string Description { get; set; }

    public string Instructions { get; set; }

    public string MinimumOrderValueName { get; set; }

    public string MinimumOrderValueDescription { get; set; }

    public decimal? MinimumOrderValue { get; set; }

    public bool IsProductsRestrictionEnabled { get; set; }

    public bool IsEnabledForFutureOrdering { get; set; }

    public bool IsExtraInstructionsForOrdersEnabled { get; set; }

    /// <summary>
    /// [ItemNotNull] marks the elements as non-null; the property itself is null when the source
    /// had no details.
    /// </summary>
    [ItemNotNull]
    public IEnumerable<CacheableOrderTypeDetailModel> Details { get; set; }

    [ItemNotNull]
    public IEnumerable<CacheableOrderSurchargeModel> Surcharges { get; set; }

    [ItemNotNull]
    public IEnumerable<CacheableOrderDisclaimerModel> Disclaimers { get; set; }

    /// <summary>
    /// Assigned directly, so it refers to the same sequence object as the source rather than a
    /// copy.
    /// </summary>
    public IEnumerable<string> PostOrderInstructions { get; set; }

    public int? FutureOrderingMinDaysAhead { get; set; }

    public int? FutureOrderingMaxDaysAhead { get; set; }

    public DeliveryProviderType? SupportedDeliveryProvider { get; set; }

    /// <summary>
    /// For LiteDB serialization purposes only
    /// </summary>
    [Obsolete("For LiteDB serialization purposes only")]
    public CacheableOrderTypeModel()
    {
    }

    public CacheableOrderTypeModel(OrderTypeDetailsModel orderTypeDetails)
    {
        Id = orderTypeDetails.Id;
        // Select is deferred. The detail wrappers are created each time Details is enumerated and
        // read the source collection at that moment, so a source with three details yields three
        // new CacheableOrderTypeDetailModel objects per enumeration. Surcharges and Disclaimers
        // behave the same way.
        Details = orderTypeDetails.Details?.Select(detail => new CacheableOrderTypeDetailModel(detail));
        Description = orderTypeDetails.Description;
        Instructions = orderTypeDetails.Instructions;
        MinimumOrderValue = orderTypeDetails.MinimumOrderValue;
        MinimumOrderValueName = orderTypeDetails.MinimumOrderValueName;
        MinimumOrderValueDescription = orderTypeDetails.MinimumOrderValueDescription;
        IsProductsRestrictionEnabled = orderTypeDetails.IsProductsRestrictionEnabled;
        IsEnabledForFutureOrdering = orderTypeDetails.IsEnabledForFutureOrdering;
        IsExtraInstructionsForOrdersEnabled = orderTypeDetails.IsExtraInstructionsForOrdersEnabled;
        Surcharges = orderTypeDetails.Surcharges?.Select(surcharge => new CacheableOrderSurchargeModel(surcharge));
        Disclaimers = orderTypeDetails.Disclaimers?.Select(disclaimer => new CacheableOrderDisclaimerModel(disclaimer));
        PostOrderInstructions = orderTypeDetails.PostOrderInstructions;
        FutureOrderingMinDaysAhead = orderTypeDetails.FutureOrderingMinDaysAhead;
        FutureOrderingMaxDaysAhead = orderTypeDetails.FutureOrderingMaxDaysAhead;
        SupportedDeliveryProvider = orderTypeDetails.SupportedDeliveryProvider;
    }
}
