/*
 * Builds the content of the home member view's sections, with one loader class per section and a
 * LoadDataTemplate on each that returns the section's view. Most loaders delegate: to a template
 * factory of the outer class whose DataTemplate they instantiate, to a section template class, or
 * to a method on root. The For-You loader assembles its view in code instead and binds it to the
 * nearest ancestor HomeViewModel. All loaders share the SectionLoader fields.
 */
using CommunityToolkit.Maui.Converters;
using Microsoft.Maui.Controls.Internals;
using SolbeLio.HomeModule.Enums;
using SolbeLio.HomeModule.ViewModels;
using SolbeLio.Maui.CoreModule.Components;
using SolbeLio.Maui.CoreModule.Converters;
using SolbeLio.Maui.HomeModule.Converters;

namespace SolbeLio.Maui.HomeModule.Pages.HomePageComponents;

/// <summary>
/// The section loaders InitializeComponent creates, one per section template; each hands the
/// template the view that the section's builder makes.
/// </summary>
public partial class HomePageMemberView
{
    private HomePageMemberView HomePageMemberViewHost;

    /// <summary>
    /// What InitializeComponent gives every loader: the view's name scope, the template and the
    /// view as parent values, and the view itself.
    /// </summary>
    private abstract class SectionLoader
    {
        internal NameScope? _scope0, _scope1, _scope2, _scope3, _scope4, _scope5, _scope6, _scope7, _scope8, _scope9,
            _scope10, _scope11, _scope12, _scope13, _scope14, _scope15, _scope16, _scope17, _scope18, _scope19,
            _scope20, _scope21, _scope22, _scope23, _scope24, _scope25, _scope26, _scope27, _scope28, _scope29,
            _scope30, _scope31, _scope32, _scope33, _scope34, _scope35, _scope36, _scope37, _scope38, _scope39,
            _scope40, _scope41, _scope42, _scope43, _scope44, _scope45, _scope46, _scope47, _scope48, _scope49,
            _scope50, _scope51, _scope52, _scope53, _scope54, _scope55, _scope56;
        internal object[]? parentValues;
        /// <summary>
        /// Starts as null!. The Last Order and Virtual Brands loaders call through it, so it must
        /// be set before their LoadDataTemplate runs.
        /// </summary>
        internal HomePageMemberView root = null!;
    }

    private sealed class WelcomeSectionLoader : SectionLoader
    {
        /// <summary>
        /// Calls an outer-class member without an instance, as the payment-failed, wallet and
        /// seat-ordering loaders also do; only the loaders that use root depend on it.
        /// </summary>
        internal object LoadDataTemplate() => LoadMemberTemplate();
    }

    private sealed class PaymentFailedSectionLoader : SectionLoader
    {
        internal object LoadDataTemplate() => CreateOrderPaymentFailedTemplate().CreateContent();
    }

    private sealed class LoyaltyProgramsSectionLoader : SectionLoader
    {
        internal object LoadDataTemplate() => new HomePageMemberLoyaltyProgramsSection();
    }

    private sealed class WalletSectionLoader : SectionLoader
    {
        internal object LoadDataTemplate() => CreateWalletTemplate().CreateContent();
    }

    private sealed class LastOrderSectionLoader : SectionLoader
    {
        internal object LoadDataTemplate() => root.LoadDataTemplate().CreateContent();
    }

    private sealed partial class CurrentlyPlacedOrderSectionLoader : SectionLoader
    {
    }

    private sealed class VirtualBrandsSectionLoader : SectionLoader
    {
        internal object LoadDataTemplate() => root.LoadVirtualBrandsSectionTemplate();
    }

    private sealed class SeatOrderingSectionLoader : SectionLoader
    {
        internal object LoadDataTemplate() => CreateSeatOrderingTileTemplate().CreateContent();
    }

    private sealed class OffersSectionLoader : SectionLoader
    {
        internal object LoadDataTemplate() => new OffersSectionTemplate().LoadDataTemplate();
    }

    /// <summary>
    /// The For-You section, as HomePageMemberView.ForYouSection.xaml lays it out: a section container titled
    /// and described by the ForYou design model, shown while it has tiles, holding a horizontal
    /// row of the tiles CreateForYouTileTemplate builds.
    /// </summary>
    private sealed class ForYouSectionLoader : SectionLoader
    {
        internal object LoadDataTemplate()
        {
            // There are three layers: an outer ContentView, the SectionContainer that holds the
            // title and tiles, and a horizontal stack with 20 units of side padding and 12 between
            // tiles.
            var sectionView = new ContentView();
            var forYouContainer = new SectionContainer();
            var tilesLayout = new HorizontalStackLayout
            {
                Padding = new Thickness(20, 0),
                Spacing = 12,
            };

            // A name scope on the outer view lets ForYouContainer be found by name within this
            // content. StyleId gets the same name only when none is set yet.
            var nameScope = new NameScope();
            NameScope.SetNameScope(sectionView, nameScope);
            ((INameScope)nameScope).RegisterName("ForYouContainer", forYouContainer);
            forYouContainer.StyleId ??= "ForYouContainer";

            // The outer view's BindingContext is set to null. Its visibility binds to the
            // container as an explicit source, so the section shows and hides with the container.
            sectionView.SetValue(BindableObject.BindingContextProperty, null);
            sectionView.SetBinding(VisualElement.IsVisibleProperty, new Binding(nameof(VisualElement.IsVisible), source: forYouContainer));

            // The container searches upward for the nearest ancestor BindingContext that is a
            // HomeViewModel, and the paths bound below resolve against it.
            forYouContainer.SetBinding(
                BindableObject.BindingContextProperty,
                new Binding(".", source: new RelativeBindingSource(RelativeBindingSourceMode.FindAncestorBindingContext, typeof(HomeViewModel))));
            forYouContainer.SetBinding(SectionContainer.TitleProperty, new Binding("ForYouSectionDesignModel.Title"));
            forYouContainer.SetBinding(SectionContainer.DescriptionProperty, new Binding("ForYouSectionDesignModel.Description"));
            // The divider follows MemberSectionsOrderSetting, converted with the ForYou section as
            // parameter.
            forYouContainer.SetBinding(
                SectionContainer.ShowDividerProperty,
                new Binding(
                    nameof(HomeViewModel.MemberSectionsOrderSetting),
                    converter: new MemberViewLastSectionToHideDividerConverter(),
                    converterParameter: HomePageMemberSection.ForYou));
            // Under the All condition both values must convert to true, so a null design model
            // hides the section whatever its tiles.
            forYouContainer.SetBinding(VisualElement.IsVisibleProperty, new MultiBinding
            {
                Converter = new VariableMultiValueConverter { ConditionType = MultiBindingCondition.All },
                Bindings =
                {
                    new Binding("ForYouSectionDesignModel", converter: new IsNotNullConverter()),
                    new Binding("ForYouSectionDesignModel.Tiles", converter: new TaskIsListNotNullOrEmptyConverter()),
                },
            });

            // Each item in Tiles is rendered with CreateForYouTileTemplate.
            tilesLayout.SetBinding(BindableLayout.ItemsSourceProperty, new Binding("ForYouSectionDesignModel.Tiles"));
            BindableLayout.SetItemTemplate(tilesLayout, CreateForYouTileTemplate());

            // The stack sits inside a horizontal ScrollView, so a row wider than the view scrolls
            // sideways.
            forYouContainer.SetValue(SectionContainer.ComponentProperty, new ScrollView
            {
                Orientation = ScrollOrientation.Horizontal,
                Content = tilesLayout,
            });
            // The outer view is returned rather than the container, so the content keeps the null
            // context and the mirrored visibility set above.
            sectionView.SetValue(ContentView.ContentProperty, forYouContainer);
            return sectionView;
        }
    }

    private sealed class PromotionsSectionLoader : SectionLoader
    {
        internal object LoadDataTemplate() => new PromotionsSectionTemplate().LoadDataTemplate();
    }
}
