/*
 * Content view whose constructor only loads its XAML-declared layout.
 */
namespace SolbeLio.Maui.HomeModule.Pages.HomePageComponents;

public partial class HomePageMemberView : ContentView
{
    public HomePageMemberView()
    {
        // Named XAML elements stay null until this runs.
        InitializeComponent();
    }
}
