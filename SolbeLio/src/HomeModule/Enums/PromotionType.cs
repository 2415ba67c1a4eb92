/*
 * Two promotion kinds; LearnMore is zero and so the default.
 */
namespace SolbeLio.HomeModule.Enums;

public enum PromotionType
{
    LearnMore,
    OrderNow
}
