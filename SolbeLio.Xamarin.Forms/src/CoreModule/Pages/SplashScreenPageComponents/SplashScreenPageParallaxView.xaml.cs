/*
 * Code-behind for a ContentView whose content is built from the XAML file named in its attribute.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SolbeLio.Xamarin.Forms.CoreModule.Pages.SplashScreenPageComponents
{
    [XamlFilePath("CoreModule/Pages/SplashScreenPageComponents/SplashScreenPageParallaxView.xaml")]
    public partial class SplashScreenPageParallaxView : ContentView
    {
        public SplashScreenPageParallaxView()
        {
            // Loads that XAML markup into this view, so it must run before the view's content is
            // used.
            InitializeComponent();
        }
    }
}
