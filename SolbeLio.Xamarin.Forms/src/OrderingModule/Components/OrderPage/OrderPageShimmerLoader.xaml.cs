/*
 * A StackLayout whose child views come from its XAML, compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SolbeLio.Xamarin.Forms.OrderingModule.Components.OrderPage
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class OrderPageShimmerLoader : StackLayout
	{
		public OrderPageShimmerLoader()
		{
			// Builds the XAML-declared children; without it the layout stays empty.
			InitializeComponent ();
		}
	}
}
