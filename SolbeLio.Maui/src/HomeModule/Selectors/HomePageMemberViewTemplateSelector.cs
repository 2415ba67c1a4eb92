/*
 * Picks the template for each section of the member home page from a HomePageMemberSection item,
 * using eleven template properties set from markup. Beside the welcome, payment failure, brands,
 * seat ordering and promotions sections it shares with the guest selector, it also covers loyalty
 * programs, wallet, last and currently placed orders, offers and the for-you section.
 */
using SolbeLio.HomeModule.Enums;

namespace SolbeLio.Maui.HomeModule.Selectors;

public class HomePageMemberViewTemplateSelector : Microsoft.Maui.Controls.DataTemplateSelector
{
    public Microsoft.Maui.Controls.DataTemplate? WelcomeTemplate { get; set; }
    public Microsoft.Maui.Controls.DataTemplate? PaymentFailedTemplate { get; set; }
    public Microsoft.Maui.Controls.DataTemplate? LoyaltyProgramsTemplate { get; set; }
    public Microsoft.Maui.Controls.DataTemplate? WalletTemplate { get; set; }
    public Microsoft.Maui.Controls.DataTemplate? LastOrderTemplate { get; set; }
    public Microsoft.Maui.Controls.DataTemplate? CurrentlyPlacedOrderTemplate { get; set; }
    public Microsoft.Maui.Controls.DataTemplate? BrandsTemplate { get; set; }
    public Microsoft.Maui.Controls.DataTemplate? SeatOrderingTemplate { get; set; }
    public Microsoft.Maui.Controls.DataTemplate? OffersTemplate { get; set; }
    public Microsoft.Maui.Controls.DataTemplate? ForYouTemplate { get; set; }
    public Microsoft.Maui.Controls.DataTemplate? PromotionsTemplate { get; set; }

    /// <summary>
    /// The item is unboxed to HomePageMemberSection, so a non-enum item throws InvalidCastException
    /// and an undefined value throws ArgumentOutOfRangeException. A matched section whose template
    /// property is still at its null default returns null rather than failing here.
    /// </summary>
    protected override Microsoft.Maui.Controls.DataTemplate OnSelectTemplate(object item, Microsoft.Maui.Controls.BindableObject container)
    {
        return (HomePageMemberSection)item switch
        {
            HomePageMemberSection.Welcome => WelcomeTemplate,
            HomePageMemberSection.PaymentFailed => PaymentFailedTemplate,
            HomePageMemberSection.LoyaltyPrograms => LoyaltyProgramsTemplate,
            HomePageMemberSection.Wallet => WalletTemplate,
            HomePageMemberSection.LastOrder => LastOrderTemplate,
            HomePageMemberSection.CurrentlyPlacedOrder => CurrentlyPlacedOrderTemplate,
            HomePageMemberSection.Brands => BrandsTemplate,
            HomePageMemberSection.SeatOrdering => SeatOrderingTemplate,
            HomePageMemberSection.Offers => OffersTemplate,
            HomePageMemberSection.ForYou => ForYouTemplate,
            HomePageMemberSection.Promotions => PromotionsTemplate,
            _ => throw new ArgumentOutOfRangeException(nameof(item), item, null)
        };
    }
}
