/*
 * Builds the binding and data templates the guest home view uses for its welcome heading and its
 * email-validation-pending section; each template creates fresh views, and the validation template
 * finds the nearest ancestor HomeViewModel for both visibility and content.
 */
using CommunityToolkit.Maui.Converters;
using CommunityToolkit.Maui.Extensions;
using CommunityToolkit.Mvvm.Messaging;
using SolbeLio.CoreModule.Models;
using SolbeLio.CoreModule.Resources;
using SolbeLio.CoreModule.ViewModels;
using SolbeLio.HomeModule.Enums;
using SolbeLio.HomeModule.ViewModels;
using SolbeLio.Maui.HomeModule.Components.Dashboard;
using Toolbox = SolbeLio.Maui.CoreModule.Toolbox;

namespace SolbeLio.Maui.HomeModule.Pages.HomePageComponents;

public partial class HomePageGuestView : ContentView {
    /// <summary>
    /// Resolved against whatever binding context the target element has when the binding is
    /// applied.
    /// </summary>
    private static BindingBase CreateGuestSectionsBinding() =>
        new Binding(nameof(HomeViewModel.GuestSectionsOrderSetting));

    private static DataTemplate CreateWelcomeTemplate() => new(() => new Label {
        Style = Toolbox.Styles.LargeHeading,
        Margin = new Thickness(20, 0),
        TextColor = Toolbox.Colors.TextPrimary,
        Text = TextResources.HomePageGuestWelcomeText
    });

    private static DataTemplate CreateValidationPendingTemplate() => new(() => {
        var container = new ContentView { BindingContext = null };
        var validationPending = new ValidationPendingComponent();

        // The inverted converter hides the section once Member.IsEmailValidated is true.
        container.SetBinding(IsVisibleProperty, new Binding(
            "Member.IsEmailValidated",
            converter: new InvertedBoolConverter(),
            source: new RelativeBindingSource(RelativeBindingSourceMode.FindAncestorBindingContext, typeof(HomeViewModel))) {
            // If the path cannot resolve, for example before an ancestor HomeViewModel is found,
            // the fallback keeps the section hidden.
            FallbackValue = "False"
        });

        // The "." path hands the whole ancestor HomeViewModel to the component as its context.
        validationPending.SetBinding(BindingContextProperty, new Binding(
            ".",
            source: new RelativeBindingSource(RelativeBindingSourceMode.FindAncestorBindingContext, typeof(HomeViewModel))));
        validationPending.Margin = new Thickness(20, 0);

        container.Content = validationPending;
        return container;
    });
}
