/*
 * Code-behind for a content view whose layout comes from its XAML, compiled at build time.
 */
using SolbeLio.CoreModule.Resources;
using SolbeLio.HomeModule.ViewModels;
using SolbeLio.Xamarin.Forms.CoreModule.Toolbox;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SolbeLio.Xamarin.Forms.HomeModule.Pages.HomePageComponents
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class HomePageGuestView : ContentView
    {
        public HomePageGuestView()
        {
            // Builds the XAML-declared element tree; named elements stay null until this runs.
            InitializeComponent();
        }
    }
}
