/*
 * Holds an order type's settings for the app, built either from the API order type or from its
 * cached copy. Both constructors copy the same fields one to one and wrap detail, surcharge and
 * disclaimer items in their own models. Null collections from either source become empty read-only
 * lists, while post-order instructions and the numeric limits may stay null.
 */
using ApiService.DTO.Enums;
using ApiService.DTO.OnlineOrder;
using SolbeLio.CoreModule.Cache.DeliveryProviders;
using MITAREL.Agnostics.BaseObjects;
using MITAREL.Agnostics.Extensions;
using System.Collections.Generic;
using System.Linq;

namespace SolbeLio.CoreModule.Models.DeliveryProviders;

public class OrderTypeDetailsModel : NotifyPropertyChanged
{
    public int Id { get; }
    public string? Description { get; }
    public string? Instructions { get; }
    public string? MinimumOrderValueName { get; }
    public string? MinimumOrderValueDescription { get; }
    /// <summary>
    /// The minimum order value, its name and its description are copied as given; nothing here
    /// checks or defaults them.
    /// </summary>
    public decimal? MinimumOrderValue { get; }
    public bool IsProductsRestrictionEnabled { get; }
    public bool IsEnabledForFutureOrdering { get; }
    public bool IsExtraInstructionsForOrdersEnabled { get; }

    /// <summary>
    /// Nullable in type, but both constructors assign a list, empty when the source had none.
    /// </summary>
    public IEnumerable<OrderTypeDetailModel>? Details { get; }

    public IEnumerable<OrderSurchargeModel>? Surcharges { get; }

    public IEnumerable<OrderDisclaimerModel>? Disclaimers { get; }

    /// <summary>
    /// Copied as given, neither wrapped nor defaulted, so it can be null.
    /// </summary>
    public IEnumerable<string>? PostOrderInstructions { get; }

    /// <summary>
    /// Day limits for future ordering, copied as given and possibly null.
    /// </summary>
    public int? FutureOrderingMinDaysAhead { get; }

    public int? FutureOrderingMaxDaysAhead { get; }

    /// <summary>
    /// Only one provider is kept per order type.
    /// </summary>
    public DeliveryProviderType? SupportedDeliveryProvider { get; }

    /// <summary>
    /// Takes the API order type; Details, Surcharges and Disclaimers items each pass through the
    /// matching model constructor, which also accepts the cached item types used below.
    /// </summary>
    public OrderTypeDetailsModel(OrderType orderType)
    {
        Id = orderType.Id;
        Description = orderType.Description;
        Instructions = orderType.Instructions;
        MinimumOrderValue = orderType.MinimumOrderValue;
        MinimumOrderValueName = orderType.MinimumOrderValueName;
        MinimumOrderValueDescription = orderType.MinimumOrderValueDescription;
        IsProductsRestrictionEnabled = orderType.IsProductsRestrictionEnabled;
        IsEnabledForFutureOrdering = orderType.IsEnabledForFutureOrdering;
        IsExtraInstructionsForOrdersEnabled = orderType.IsExtraInstructionsForOrdersEnabled;
        // The ?? fallback covers a null source collection, giving an empty list instead of null.
        Details = orderType.Details?
            .Select(detail => new OrderTypeDetailModel(detail))
            .ToReadOnlyList()
            ?? Enumerable.Empty<OrderTypeDetailModel>().ToReadOnlyList();
        Surcharges = orderType.Surcharges?
            .Select(surcharge => new OrderSurchargeModel(surcharge))
            .ToReadOnlyList()
            ?? Enumerable.Empty<OrderSurchargeModel>().ToReadOnlyList();
        Disclaimers = orderType.Disclaimers?
            .Select(disclaimer => new OrderDisclaimerModel(disclaimer))
            .ToReadOnlyList()
            ?? Enumerable.Empty<OrderDisclaimerModel>().ToReadOnlyList();
        PostOrderInstructions = orderType.PostOrderInstructions;
        FutureOrderingMinDaysAhead = orderType.FutureOrderingMinDaysAhead;
        FutureOrderingMaxDaysAhead = orderType.FutureOrderingMaxDaysAhead;
        // Only the first listed provider is kept; a null list leaves it null.
        SupportedDeliveryProvider = orderType.SupportedDeliveryProviders?.FirstOrDefault();
    }

    /// <summary>
    /// Mirrors the API constructor field for field; here the provider is already a single value.
    /// </summary>
    public OrderTypeDetailsModel(CacheableOrderTypeModel cacheableOrderTypeModel)
    {
        Id = cacheableOrderTypeModel.Id;
        Description = cacheableOrderTypeModel.Description;
        Instructions = cacheableOrderTypeModel.Instructions;
        MinimumOrderValue = cacheableOrderTypeModel.MinimumOrderValue;
        MinimumOrderValueName = cacheableOrderTypeModel.MinimumOrderValueName;
        MinimumOrderValueDescription = cacheableOrderTypeModel.MinimumOrderValueDescription;
        IsProductsRestrictionEnabled = cacheableOrderTypeModel.IsProductsRestrictionEnabled;
        IsEnabledForFutureOrdering = cacheableOrderTypeModel.IsEnabledForFutureOrdering;
        IsExtraInstructionsForOrdersEnabled = cacheableOrderTypeModel.IsExtraInstructionsForOrdersEnabled;
        Details = cacheableOrderTypeModel.Details?
            .Select(detail => new OrderTypeDetailModel(detail))
            .ToReadOnlyList()
            ?? Enumerable.Empty<OrderTypeDetailModel>().ToReadOnlyList();
        Surcharges = cacheableOrderTypeModel.Surcharges?
            .Select(surcharge => new OrderSurchargeModel(surcharge))
            .ToReadOnlyList()
            ?? Enumerable.Empty<OrderSurchargeModel>().ToReadOnlyList();
        Disclaimers = cacheableOrderTypeModel.Disclaimers?
            .Select(disclaimer => new OrderDisclaimerModel(disclaimer))
            .ToReadOnlyList()
            ?? Enumerable.Empty<OrderDisclaimerModel>().ToReadOnlyList();
        PostOrderInstructions = cacheableOrderTypeModel.PostOrderInstructions;
        FutureOrderingMinDaysAhead = cacheableOrderTypeModel.FutureOrderingMinDaysAhead;
        FutureOrderingMaxDaysAhead = cacheableOrderTypeModel.FutureOrderingMaxDaysAhead;
        SupportedDeliveryProvider = cacheableOrderTypeModel.SupportedDeliveryProvider;
    }
}
