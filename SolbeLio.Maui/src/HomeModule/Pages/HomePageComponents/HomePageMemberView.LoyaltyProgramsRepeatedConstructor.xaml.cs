/*
 * A MAUI content view whose constructor only loads the layout declared in its markup.
 */
using SolbeLio.HomeModule.ViewModels;
using SolbeLio.Maui.ProfileModule.Components;
using SolbeLio.Maui.RewardsModule.Components;

namespace SolbeLio.Maui.HomeModule.Pages.HomePageComponents;

public partial class HomePageMemberView : ContentView
{
    public HomePageMemberView()
    {
        // Builds the markup-declared child elements, which are not set until this call returns.
        InitializeComponent();
    }
}
