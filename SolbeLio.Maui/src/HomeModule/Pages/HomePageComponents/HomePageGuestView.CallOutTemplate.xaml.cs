/*
 * Builds the guest home view's loyalty call-out as a code-created view tree whose bindings find
 * the nearest ancestor binding context that is a HomeViewModel.
 */
using CommunityToolkit.Maui.Converters;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using SolbeLio.HomeModule.ViewModels;
using SolbeLio.Maui.HomeModule.Components.Dashboard;

namespace SolbeLio.Maui.HomeModule.Pages.HomePageComponents;

public partial class HomePageGuestView : global::Microsoft.Maui.Controls.ContentView
{
    /// <summary>
    /// Each call returns a new ContentView wrapping a new LoyaltyCallOutSection.
    /// </summary>
    private static object LoadLoyaltyCallOutTemplate()
    {
        LoyaltyCallOutSection callOutSection = new LoyaltyCallOutSection();
        global::Microsoft.Maui.Controls.ContentView root = new global::Microsoft.Maui.Controls.ContentView();
        root.SetValue(BindableObject.BindingContextProperty, null);

        // Visible only while the home view model offers a call-out section
        root.SetBinding(
            VisualElement.IsVisibleProperty,
            new Binding("CallOutSection", converter: new IsNotNullConverter(), source: CreateHomeViewModelSource()));

        // The section takes the found HomeViewModel as its binding context, so the three
        // source-less bindings below resolve against it.
        callOutSection.SetBinding(
            BindableObject.BindingContextProperty,
            new Binding(".", source: CreateHomeViewModelSource()));
        callOutSection.SetValue(Microsoft.Maui.Controls.Compatibility.Layout.PaddingProperty, new Thickness(20, 0));
        callOutSection.SetBinding(LoyaltyCallOutSection.CallOutSectionProperty, new Binding("CallOutSection"));
        callOutSection.SetBinding(LoyaltyCallOutSection.CallOutCommandProperty, new Binding("CallOutTileTappedCommand"));
        callOutSection.SetBinding(LoyaltyCallOutSection.SignUpCommandProperty, new Binding("SignUpCommand"));

        // The section becomes the root's content only after its bindings are set, and the root is
        // returned.
        root.SetValue(global::Microsoft.Maui.Controls.ContentView.ContentProperty, callOutSection);
        return root;
    }

    /// <summary>
    /// Returns a new source on each call; nothing resolves until the view sits under an element
    /// whose binding context is a HomeViewModel.
    /// </summary>
    private static RelativeBindingSource CreateHomeViewModelSource()
    {
        return new RelativeBindingSource(RelativeBindingSourceMode.FindAncestorBindingContext, typeof(HomeViewModel));
    }
}
