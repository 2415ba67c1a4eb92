/*
 * Gives a new IxdaDorSplashScreenView on each call as the brand's splash screen animation view.
 */
using SolbeLio.Xamarin.Forms.CoreModule.Interfaces;
using Xamarin.Forms;

namespace LorbeBex.BrandSpecificObjects
{
	public class BrandOverriddenItemsProvider : IBrandOverriddenItemsProvider
	{
		public ContentView GetSplashScreenAnimationView() => new IxdaDorSplashScreenView();
	}
}
