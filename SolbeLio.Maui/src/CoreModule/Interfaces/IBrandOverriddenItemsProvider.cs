/*
 * Declares one method that returns a content view for the splash screen animation.
 */
namespace SolbeLio.Maui.CoreModule.Interfaces
{
    public interface IBrandOverriddenItemsProvider
    {
        ContentView GetSplashScreenAnimationView();
    }
}
