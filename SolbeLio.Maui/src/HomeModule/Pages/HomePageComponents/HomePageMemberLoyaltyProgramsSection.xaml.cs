namespace SolbeLio.Maui.HomeModule.Pages.HomePageComponents;

/// <summary>
/// The loyalty-programs section of the member home view, loaded by HomePageMemberView's
/// LoyaltyPrograms template; its bindings find the HomeViewModel of the nearest ancestor.
/// </summary>
public partial class HomePageMemberLoyaltyProgramsSection : ContentView
{
    public HomePageMemberLoyaltyProgramsSection()
    {
        InitializeComponent();
    }
}
