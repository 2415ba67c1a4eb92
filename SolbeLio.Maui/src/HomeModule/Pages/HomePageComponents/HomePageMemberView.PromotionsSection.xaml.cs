/*
 * Builds the home page's promotions section in code: an outer content view wraps a titled section
 * container, and the container holds a vertical list of promotion tiles. The container's binding
 * context comes from the nearest ancestor whose binding context is a HomeViewModel. Its title,
 * button, divider and list all resolve against that view model, and the outer view's visibility
 * follows the container's.
 */
namespace SolbeLio.Maui.HomeModule.Pages.HomePageComponents;

using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Internals;
using SolbeLio.CoreModule.Resources;
using SolbeLio.HomeModule.Enums;
using SolbeLio.HomeModule.ViewModels;
using SolbeLio.Maui.CoreModule.Components;
using SolbeLio.Maui.CoreModule.Converters;
using SolbeLio.Maui.HomeModule.Converters;

public partial class HomePageMemberView : ContentView
{
    private sealed partial class PromotionsSectionTemplate
    {
        internal object LoadDataTemplate()
        {
            var sectionView = new ContentView();
            var promotionsContainer = new SectionContainer();
            var promotionsList = new VerticalStackLayout();

            // The container is registered as "PromotionsContainer" in a name scope attached to the
            // outer view. Its StyleId gets the same name only when no StyleId is already set.
            var nameScope = new NameScope();
            NameScope.SetNameScope(sectionView, nameScope);
            ((INameScope)nameScope).RegisterName("PromotionsContainer", promotionsContainer);
            if (promotionsContainer.StyleId is null)
            {
                promotionsContainer.StyleId = "PromotionsContainer";
            }

            sectionView.SetValue(BindableObject.BindingContextProperty, null);
            // This binding names the container as its explicit source, so the outer view shows or
            // hides with the container whatever its own binding context is.
            sectionView.SetBinding(VisualElement.IsVisibleProperty, new Binding(nameof(VisualElement.IsVisible), source: promotionsContainer));

            promotionsContainer.SetValue(SectionContainer.TitleProperty, TextResources.HomePageWhatsNewContainerTitleText);
            promotionsContainer.SetBinding(
                BindableObject.BindingContextProperty,
                new Binding(".", source: new RelativeBindingSource(RelativeBindingSourceMode.FindAncestorBindingContext, typeof(HomeViewModel))));
            promotionsContainer.SetBinding(
                VisualElement.IsVisibleProperty,
                new Binding(nameof(HomeViewModel.Promotions), converter: new TaskIsListNotNullOrEmptyConverter()));
            promotionsContainer.SetValue(SectionContainer.ButtonTextProperty, TextResources.HomePageWhatsNewContainerButtonText);
            // The divider depends on the member's section order. The converter receives
            // Promotions as its parameter, and the divider is hidden when the section is
            // last.
            promotionsContainer.SetBinding(
                SectionContainer.ShowDividerProperty,
                new Binding(
                    nameof(HomeViewModel.MemberSectionsOrderSetting),
                    converter: new MemberViewLastSectionToHideDividerConverter(),
                    converterParameter: HomePageMemberSection.Promotions));
            promotionsContainer.SetBinding(SectionContainer.ButtonCommandProperty, new Binding(nameof(HomeViewModel.MorePromotionsCommand)));

            promotionsList.SetValue(StackBase.SpacingProperty, 13d);
            promotionsList.SetValue(View.MarginProperty, new Thickness(20d, 0d));
            // The list has no binding context of its own, so it takes the container's
            // HomeViewModel context and reads Promotions from the same view model.
            promotionsList.SetBinding(BindableLayout.ItemsSourceProperty, new Binding(nameof(HomeViewModel.Promotions)));

            // Each item in Promotions is rendered with the tile template built by
            // CreatePromotionTileTemplate.
            var promotionItemTemplate = CreatePromotionTileTemplate();
            promotionsList.SetValue(BindableLayout.ItemTemplateProperty, promotionItemTemplate);

            // The list becomes the container's component, and the container becomes the outer
            // view's content, which is returned.
            promotionsContainer.SetValue(SectionContainer.ComponentProperty, promotionsList);
            sectionView.SetValue(ContentView.ContentProperty, promotionsContainer);
            return sectionView;
        }
    }
}
