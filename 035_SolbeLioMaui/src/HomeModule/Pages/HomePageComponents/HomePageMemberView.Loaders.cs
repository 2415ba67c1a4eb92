using Microsoft.Maui.Controls.Internals;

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
        internal HomePageMemberView root = null!;
    }

    private sealed class mp : SectionLoader
    {
        internal object LoadDataTemplate() => LoadMemberTemplate();
    }

    private sealed class mq : SectionLoader
    {
        internal object LoadDataTemplate() => CreateOrderPaymentFailedTemplate().CreateContent();
    }

    private sealed class mr : SectionLoader
    {
        internal object LoadDataTemplate() => new HomePageMemberLoyaltyProgramsSection();
    }

    private sealed class ms : SectionLoader
    {
        internal object LoadDataTemplate() => CreateWalletTemplate().CreateContent();
    }

    private sealed class mt : SectionLoader
    {
        internal object LoadDataTemplate() => root.LoadDataTemplate().CreateContent();
    }

    private sealed partial class mu : SectionLoader
    {
    }

    private sealed class mv : SectionLoader
    {
        internal object LoadDataTemplate() => root.LoadVirtualBrandsSectionTemplate();
    }

    private sealed class mx : SectionLoader
    {
        internal object LoadDataTemplate() => CreateSeatOrderingTileTemplate().CreateContent();
    }

    private sealed class my : SectionLoader
    {
        internal object LoadDataTemplate() => new OffersSectionTemplate().LoadDataTemplate();
    }

    private sealed class nc : SectionLoader
    {
        internal object LoadDataTemplate() => new PromotionsSectionTemplate().LoadDataTemplate();
    }
}
