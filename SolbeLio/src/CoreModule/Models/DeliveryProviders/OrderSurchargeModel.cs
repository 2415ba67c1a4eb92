/*
 * Read-only model of an order surcharge, filled field by field from either the API surcharge
 * definition or its cached form. The two constructors copy the same eight values, so a model
 * rebuilt from cache matches one built from the live definition.
 */
using ApiService.DTO.OnlineOrder;
using SolbeLio.CoreModule.Cache.DeliveryProviders;

namespace SolbeLio.CoreModule.Models.DeliveryProviders;

public class OrderSurchargeModel
{
    #region Properties

    public int Id { get; }
    public string CustomerFriendlyName { get; }
    public string CustomerFriendlyDescription { get; }
    /// <summary>
    /// Unlike the disclaimer model, the display index here is a nullable byte, copied unchanged
    /// from the source.
    /// </summary>
    public byte? DisplayIndex { get; }
    public bool IsVisibleForCustomer { get; }
    public long ProductId { get; }
    public long Plu { get; }
    /// <summary>
    /// Copied as a decimal with no rounding or conversion.
    /// </summary>
    public decimal Value { get; }

	#endregion

    #region Constructors

    public OrderSurchargeModel(OrderSurchargeDefinition surchargeDefinition)
    {
        Id = surchargeDefinition.Id;
        CustomerFriendlyName = surchargeDefinition.CustomerFriendlyName;
        CustomerFriendlyDescription = surchargeDefinition.CustomerFriendlyDescription;
        DisplayIndex = surchargeDefinition.DisplayIndex;
        IsVisibleForCustomer = surchargeDefinition.IsVisibleForCustomer;
        ProductId = surchargeDefinition.ProductId;
        Plu = surchargeDefinition.Plu;
        Value = surchargeDefinition.Value;
    }

    /// <summary>
    /// Cache-side constructor; keep its assignments in step with the definition constructor above.
    /// </summary>
    public OrderSurchargeModel(CacheableOrderSurchargeModel surchargeDefinition)
    {
        Id = surchargeDefinition.Id;
        CustomerFriendlyName = surchargeDefinition.CustomerFriendlyName;
        CustomerFriendlyDescription = surchargeDefinition.CustomerFriendlyDescription;
        DisplayIndex = surchargeDefinition.DisplayIndex;
        IsVisibleForCustomer = surchargeDefinition.IsVisibleForCustomer;
        ProductId = surchargeDefinition.ProductId;
        Plu = surchargeDefinition.Plu;
        Value = surchargeDefinition.Value;
    }

	#endregion
}
