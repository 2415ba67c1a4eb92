/*
 * Readonly result telling whether the caller should start an order.
 */
namespace SolbeLio.HomeModule.NavigationModels;

public readonly struct PromotionResultModel
{
    public bool ShouldStartOrder { get; }

    public PromotionResultModel(bool shouldStartOrder)
    {
        ShouldStartOrder = shouldStartOrder;
    }
}
