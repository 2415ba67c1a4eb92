/*
 * Code-behind for a XAML-compiled view whose constructor just builds the controls declared in its
 * markup.
 */
using Xamarin.Forms.Xaml;

namespace SolbeLio.Xamarin.Forms.RewardsModule.Pages.RewardsPageComponents
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class RewardsPageGuestView 
	{
		public RewardsPageGuestView ()
		{
			InitializeComponent ();
		}
	}
}
