namespace SolbeLio.Maui.HomeModule.Pages.HomePageComponents;
/// <summary>
/// Represents the view displayed on the home page for guest users.
/// </summary>
/// <remarks>This object corresponds to a predefined XAML layout.</remarks>
public partial class HomePageGuestView : ContentView
{
    public HomePageGuestView ()
    {
        // Builds the child elements declared in the XAML; named elements are unset until this
        // runs.
        InitializeComponent ();
    }
}
