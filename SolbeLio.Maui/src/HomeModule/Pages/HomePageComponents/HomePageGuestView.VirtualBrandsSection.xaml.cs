/*
 * Builds the guest home page's virtual brands section in code: a content view whose visibility
 * comes from the ancestor HomeViewModel, wrapping a titled SectionContainer that holds a
 * horizontally scrolling row of brand cards. The container takes that view model as its own
 * binding context, so its divider binding resolves against it.
 */
namespace SolbeLio.Maui.HomeModule.Pages.HomePageComponents;

using CommunityToolkit.Maui.Converters;
using Microsoft.Maui.Controls;
using SolbeLio.CoreModule.Resources;
using SolbeLio.HomeModule.Enums;
using SolbeLio.HomeModule.ViewModels;
using SolbeLio.Maui.CoreModule.Components;
using SolbeLio.Maui.CoreModule.Converters;
using SolbeLio.Maui.HomeModule.Converters;

/// <summary>
/// Represents a page component for the home page of SolbeLio.
/// </summary>
public partial class HomePageGuestView : ContentView
{
    /// <summary>
    /// Builds the section that lists the virtual brands.
    /// </summary>
    private object LoadVirtualBrandsSection()
    {
        // The outer view's own context is cleared; its visibility bindings instead name the
        // HomeViewModel ancestor as their source.
        var sectionView = new ContentView
        {
            BindingContext = null,
        };

        // With the All condition, the section shows only when every child binding converts to
        // true: HideVirtualBrands must be false and the VirtualBrands task must yield a non-empty
        // list.
        var visibilityBinding = new MultiBinding
        {
            Converter = new VariableMultiValueConverter
            {
                ConditionType = MultiBindingCondition.All,
            },
        };
        visibilityBinding.Bindings.Add(new Binding(
            "HideVirtualBrands",
            converter: new InvertedBoolConverter(),
            source: new RelativeBindingSource(RelativeBindingSourceMode.FindAncestorBindingContext, typeof(HomeViewModel))));
        visibilityBinding.Bindings.Add(new Binding(
            "VirtualBrands",
            converter: new TaskIsListNotNullOrEmptyConverter(),
            source: new RelativeBindingSource(RelativeBindingSourceMode.FindAncestorBindingContext, typeof(HomeViewModel))));
        sectionView.SetBinding(VisualElement.IsVisibleProperty, visibilityBinding);

        var sectionContainer = new SectionContainer();
        sectionContainer.SetValue(SectionContainer.TitleProperty, TextResources.HomePageBrandsContainerTitleText);
        // Binding "." to the ancestor makes the HomeViewModel itself the container's context, so
        // the relative paths set on the container below resolve against it.
        sectionContainer.SetBinding(
            BindableObject.BindingContextProperty,
            new Binding(
                ".",
                source: new RelativeBindingSource(RelativeBindingSourceMode.FindAncestorBindingContext, typeof(HomeViewModel))));
        sectionContainer.SetValue(SectionContainer.DescriptionProperty, TextResources.HomePageBrandsContainerDescriptionText);
        // The divider hides when Brands is the last entry in the configured guest section
        // order.
        sectionContainer.SetBinding(
            SectionContainer.ShowDividerProperty,
            new Binding(
                "GuestSectionsOrderSetting",
                converter: new GuestViewLastSectionToHideDividerConverter(),
                converterParameter: HomePageGuestSection.Brands));

        var brandsScrollView = new ScrollView
        {
            Orientation = ScrollOrientation.Horizontal,
        };

        var brandsLayout = new HorizontalStackLayout
        {
            Spacing = 10d,
            Padding = new Thickness(20d, 6d, 20d, 0d),
        };
        // Each brand becomes one card from CreateVirtualBrandTemplate, laid out side by side inside
        // the horizontal scroll view.
        brandsLayout.SetBinding(BindableLayout.ItemsSourceProperty, new Binding("VirtualBrands"));
        // The template is built once and applied to every item in VirtualBrands.
        BindableLayout.SetItemTemplate(brandsLayout, CreateVirtualBrandTemplate());

        brandsScrollView.Content = brandsLayout;
        // The scroll view becomes the container's body content, placed under the title and
        // description.
        sectionContainer.SetValue(SectionContainer.ComponentProperty, brandsScrollView);
        sectionView.Content = sectionContainer;

        return sectionView;
    }
}
