/*
 * Content view whose constructor only builds its layout from the paired XAML markup.
 */
namespace SolbeLio.Maui.CoreModule.Pages.SplashScreenPageComponents;

public sealed partial class SplashScreenPageParallaxView : ContentView
{
    public SplashScreenPageParallaxView()
    {
        InitializeComponent();
    }
}
