/*
 * Builds the profile screen shown to a visitor who is not logged in: a login prompt above a list
 * of links for contact, store locations, help, legal, log sharing and the app version. Every
 * binding is typed against ProfileViewModel, and the view sets no BindingContext of its own. So
 * commands and visibility resolve only once a ProfileViewModel arrives as the inherited binding
 * context from the hosting page. Help and legal share one OpenExternalLinkCommand and differ only
 * in the URL passed as command parameter.
 */
using CommunityToolkit.Maui.Markup;
using SolbeLio.CoreModule.Resources;
using SolbeLio.CoreModule.Toolbox;
using SolbeLio.Maui.CoreModule.Components.Buttons;
using SolbeLio.Maui.ProfileModule.Components;
using SolbeLio.ProfileModule.ViewModels;

namespace SolbeLio.Maui.ProfileModule.Pages.ProfilePageComponents;

public class ProfilePageGuestView : ContentView
{
    /// <summary>
    /// The whole visual tree is built once here and holds no state of its own, so all later changes
    /// come through the bindings.
    /// </summary>
    public ProfilePageGuestView()
    {
        // The star row takes the height left after the auto row, so the login prompt centers in
        // the free space while the link list sits at the bottom, sized to its content. The share
        // button is wrapped in a ContentView bound to IsLoggingEnabled, so hiding the wrapper also
        // removes the button's vertical margin from the layout.
        Content = new Grid
        {
            RowDefinitions =
            {
                new RowDefinition(GridLength.Star),
                new RowDefinition(GridLength.Auto)
            },
            Children =
            {
                new ProfileNotLoggedInComponent()
                    .Row(0)
                    .CenterVertical()
                    .Bind(ProfileNotLoggedInComponent.LogInCommandProperty, static (ProfileViewModel b) => b.LogInCommand),
                new VerticalStackLayout
                {
                    Margin = new Thickness(20,12,20, 0),
                    Children =
                    {
                        new ProfileTabListElementComponent()
                            .Title(TextResources.ContactUsText)
                            .Icon(SvgPaths.ContactUsIcon)
                            .Bind(ProfileTabListElementComponent.CommandProperty, static (ProfileViewModel b) => b.OpenContactUsCommand)
                            .Bind(VisualElement.IsVisibleProperty, static (ProfileViewModel b) => b.IsContactUsEnabled),

                        new ProfileTabListElementComponent()
                            .Title(TextResources.StoreLocationsElementText)
                            .Icon(SvgPaths.PinIcon)
                            .Bind(ProfileTabListElementComponent.CommandProperty, static (ProfileViewModel b) => b.ShowStoresCommand),

                        new ProfileTabListElementComponent()
                            .Title(TextResources.ProfilePageHelpListElementText)
                            .Icon(SvgPaths.HelpSupportIcon)
                            .IsExternalLink(true)
                            .Bind(ProfileTabListElementComponent.CommandProperty, static (ProfileViewModel b) => b.OpenExternalLinkCommand)
                            .CommandParameter(ExternalUrlResourcesBase.SupportExternalUrl),

                        new ProfileTabListElementComponent()
                            .Title(TextResources.ProfilePageLegalListElementText)
                            .Icon(SvgPaths.LegalIcon)
                            .IsExternalLink(true)
                            .Bind(ProfileTabListElementComponent.CommandProperty, static (ProfileViewModel b) => b.OpenExternalLinkCommand)
                            .CommandParameter(ExternalUrlResourcesBase.LegalExternalUrl),
                        new ContentView
                            {
                                Content = new SmallPillButton { Text = "Share log file" }
                                    .CenterHorizontal()
                                    .Bind(SmallPillButton.CommandProperty, static (ProfileViewModel b) => b.ShareLogFileCommand)
                            }
                            .CenterHorizontal()
                            .Margin(0, 10)
                            .Bind(VisualElement.IsVisibleProperty, static (ProfileViewModel b) => b.IsLoggingEnabled),
                        new VersionLabel()
                            .Margin(0,12,0,24)
                    }
                }
                    .Row(1)
            }
        };
    }
}
