/*
 * Result of the upsell screen: whether the upsell was accepted.
 */
namespace SolbeLio.OrderingModule.NavigationModels;

public readonly struct MenuFlowUpsellResultModel
{
    public bool IsAccepted { get; }


    public MenuFlowUpsellResultModel(bool isAccepted)
    {
        IsAccepted = isAccepted;
    }
}
