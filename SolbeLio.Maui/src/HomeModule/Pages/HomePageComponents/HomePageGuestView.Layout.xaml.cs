/*
 * Builds the guest home view in code, rendering the view model's ordered sections through a
 * template selector.
 */
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using SolbeLio.HomeModule.ViewModels;
using SolbeLio.Maui.HomeModule.Selectors;

namespace SolbeLio.Maui.HomeModule.Pages.HomePageComponents
{
    public partial class HomePageGuestView : ContentView
    {
        /// <summary>
        /// Calling this twice would throw, because Resources.Add rejects keys that are already
        /// present.
        /// </summary>
        private void InitializeComponent()
        {
            var welcomeTemplate = CreateWelcomeTemplate();
            Resources.Add("WelcomeTemplate", welcomeTemplate);

            var validationPendingTemplate = CreateValidationPendingTemplate();
            Resources.Add("ValidationPendingTemplate", validationPendingTemplate);

            var paymentFailedTemplate = CreateOrderPaymentFailedTemplate();
            Resources.Add("PaymentFailedTemplate", paymentFailedTemplate);

            var callOutTemplate = new DataTemplate(LoadLoyaltyCallOutTemplate);
            Resources.Add("CallOutTemplate", callOutTemplate);

            var brandsTemplate = new DataTemplate(LoadVirtualBrandsSection);
            Resources.Add("BrandsTemplate", brandsTemplate);

            var seatOrderingTemplate = CreateSeatOrderingTileTemplate();
            Resources.Add("SeatOrderingTemplate", seatOrderingTemplate);

            var promotionsTemplate = CreateHomePageSectionDataTemplate();
            Resources.Add("PromotionsTemplate", promotionsTemplate);

            var templateSelector = new HomePageGuestViewTemplateSelector
            {
                BrandsTemplate = brandsTemplate,
                CallOutTemplate = callOutTemplate,
                PaymentFailedTemplate = paymentFailedTemplate,
                PromotionsTemplate = promotionsTemplate,
                SeatOrderingTemplate = seatOrderingTemplate,
                ValidationPendingTemplate = validationPendingTemplate,
                WelcomeTemplate = welcomeTemplate
            };
            Resources.Add("HomePageGuestViewTemplateSelector", templateSelector);

            var sectionsLayout = new VerticalStackLayout
            {
                Spacing = 32d,
                Margin = new Thickness(0d, 32d, 0d, 0d)
            };
            BindableLayout.SetItemTemplateSelector(sectionsLayout, templateSelector);
            sectionsLayout.SetBinding(BindableLayout.ItemsSourceProperty, static (HomeViewModel viewModel) => viewModel.GuestSectionsOrderSetting);

            Content = sectionsLayout;
        }
    }
}
