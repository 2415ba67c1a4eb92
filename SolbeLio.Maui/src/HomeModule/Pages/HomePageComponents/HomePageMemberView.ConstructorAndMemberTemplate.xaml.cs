/*
 * Builds the member section of the home page in code. It is a vertical stack holding a welcome
 * heading, a pill button and a card preview. Both the button and the preview run the view model's
 * OpenCardCommand. They bind visibility to the same NearbyLocation value through opposite null
 * checks, so exactly one of them is visible at a time.
 */
namespace SolbeLio.Maui.HomeModule.Pages.HomePageComponents;

using CommunityToolkit.Maui.Converters;
using Microsoft.Maui.Controls.Xaml;
using SolbeLio.CoreModule.Resources;
using SolbeLio.HomeModule.ViewModels;
using SolbeLio.Maui.CommonModule.Converters;
using SolbeLio.Maui.CoreModule.Components.Buttons;
using SolbeLio.Maui.CoreModule.Toolbox;
using SolbeLio.Maui.HomeModule.Components.Dashboard;

public partial class HomePageMemberView : ContentView
{
    public HomePageMemberView()
    {
        InitializeComponent();
    }

    /// <summary>
    /// Each call builds a new element tree and returns it typed as object, so callers never share
    /// controls.
    /// </summary>
    internal static object LoadMemberTemplate()
    {
        var layout = new VerticalStackLayout();
        // Path "." with FindAncestorBindingContext sets the stack's context to the nearest
        // ancestor HomeViewModel. The child paths below then resolve against that view model
        // instead of any context the caller supplies.
        layout.SetBinding(
            BindableObject.BindingContextProperty,
            new Binding(".", source: new RelativeBindingSource(RelativeBindingSourceMode.FindAncestorBindingContext, typeof(HomeViewModel))));

        var welcomeLabel = new Label
        {
            Style = Styles.LargeHeading,
            Margin = new Thickness(20, 0),
            TextColor = Colors.TextPrimary,
        };
        welcomeLabel.SetBinding(Label.TextProperty, new Binding("Member.Name", stringFormat: TextResources.HomePageMemberWelcomeText));
        layout.Children.Add(welcomeLabel);

        var openCardButton = new SmallPillButton
        {
            Margin = new Thickness(18, 10, 18, 0),
            HorizontalOptions = LayoutOptions.Start,
        };
        openCardButton.SetBinding(VisualElement.IsVisibleProperty, new Binding("NearbyLocation", converter: new IsNullConverter()));
        openCardButton.SetBinding(SmallPillButton.CommandProperty, new Binding("OpenCardCommand"));
        // The text is assigned once instead of bound, so it stays fixed when the view model
        // changes.
        openCardButton.SetValue(SmallPillButton.TextProperty, TextResources.HomePageOpenCardText);
        layout.Children.Add(openCardButton);

        var cardPreview = new MemberCardPreviewComponent
        {
            Margin = new Thickness(20, 32, 20, 0),
        };
        cardPreview.SetBinding(VisualElement.IsVisibleProperty, new Binding("NearbyLocation", converter: new IsNotNullConverter()));
        cardPreview.SetBinding(MemberCardPreviewComponent.BarcodeFormatProperty, new Binding("MemberBarcodeFormat"));
        cardPreview.SetBinding(MemberCardPreviewComponent.CardNumberProperty, new Binding("Member.CardNumber"));
        cardPreview.SetBinding(MemberCardPreviewComponent.MemberLastNameProperty, new Binding("Member.LastName", converter: new StringShortenConverter { Length = 1 }));
        cardPreview.SetBinding(MemberCardPreviewComponent.MemberNameProperty, new Binding("Member.Name"));
        cardPreview.SetBinding(MemberCardPreviewComponent.OpenCardCommandProperty, new Binding("OpenCardCommand"));
        layout.Children.Add(cardPreview);

        // The root's context is explicitly null, while the inner stack gets its view model through
        // its own ancestor binding.
        var root = new ContentView
        {
            BindingContext = null,
            Content = layout,
        };
        return root;
    }
}
