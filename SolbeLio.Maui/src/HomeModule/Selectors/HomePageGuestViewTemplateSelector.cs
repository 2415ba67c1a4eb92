/*
 * Picks the template for each section of the guest home page, where the bound items are
 * HomePageGuestSection values and each of the seven sections maps to its own template property set
 * from markup.
 */
using SolbeLio.HomeModule.Enums;

namespace SolbeLio.Maui.HomeModule.Selectors;

public class HomePageGuestViewTemplateSelector : Microsoft.Maui.Controls.DataTemplateSelector
{
    public Microsoft.Maui.Controls.DataTemplate? WelcomeTemplate { get; set; }
    public Microsoft.Maui.Controls.DataTemplate? PaymentFailedTemplate { get; set; }
    public Microsoft.Maui.Controls.DataTemplate? ValidationPendingTemplate { get; set; }
    public Microsoft.Maui.Controls.DataTemplate? CallOutTemplate { get; set; }
    public Microsoft.Maui.Controls.DataTemplate? BrandsTemplate { get; set; }
    public Microsoft.Maui.Controls.DataTemplate? SeatOrderingTemplate { get; set; }
    public Microsoft.Maui.Controls.DataTemplate? PromotionsTemplate { get; set; }

    /// <summary>
    /// Items are unboxed straight to HomePageGuestSection, so any other item type throws
    /// InvalidCastException. An undefined enum value throws ArgumentOutOfRangeException, and a
    /// section whose template was left unset returns null.
    /// </summary>
    protected override Microsoft.Maui.Controls.DataTemplate OnSelectTemplate(object item, Microsoft.Maui.Controls.BindableObject container)
    {
        return (HomePageGuestSection)item switch
        {
            HomePageGuestSection.Welcome => WelcomeTemplate,
            HomePageGuestSection.PaymentFailed => PaymentFailedTemplate,
            HomePageGuestSection.ValidationPending => ValidationPendingTemplate,
            HomePageGuestSection.CallOut => CallOutTemplate,
            HomePageGuestSection.Brands => BrandsTemplate,
            HomePageGuestSection.SeatOrdering => SeatOrderingTemplate,
            HomePageGuestSection.Promotions => PromotionsTemplate,
            _ => throw new ArgumentOutOfRangeException(nameof(item), item, null)
        };
    }
}
