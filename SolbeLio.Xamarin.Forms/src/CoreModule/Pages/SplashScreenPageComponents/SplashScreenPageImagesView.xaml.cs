/*
 * Code-behind for a Xamarin.Forms view whose layout is declared in XAML, compiled ahead of time
 * for the whole assembly.
 */
using SolbeLio.CoreModule.ViewModels;
using SolbeLio.Xamarin.Forms.CoreModule.Toolbox.Styles;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

[assembly: XamlCompilation(XamlCompilationOptions.Compile)]
namespace SolbeLio.Xamarin.Forms.CoreModule.Pages.SplashScreenPageComponents
{
    public partial class SplashScreenPageImagesView : ContentView
    {
        public SplashScreenPageImagesView()
        {
            // Builds the XAML-declared children; the view stays empty until this runs.
            InitializeComponent();
        }
    }
}
