/*
 * Readonly navigation input carrying a single promotion model.
 */
using SolbeLio.OrderingModule.Models;

namespace SolbeLio.HomeModule.NavigationModels;

public readonly struct PromotionNavigationModel
{
    public SolbeLioPromotion Promotion { get; }

    public PromotionNavigationModel(SolbeLioPromotion promotion)
    {
        Promotion = promotion;
    }
}
