/*
 * Converts dp to whole pixels by display density, truncating: 24 dp at 2.75 gives 66.
 */
namespace SolbeLio.Xamarin.Droid.Extensions
{
	using global::Xamarin.Essentials;

	public static class DoubleExtensions
	{
		public static int DpToPx(this double dp) => (int) (dp * DeviceDisplay.MainDisplayInfo.Density);
	}
}
