/*
 * Content view whose constructor only loads its layout from XAML markup.
 */
namespace SolbeLio.Xamarin.Forms.ProfileModule.Popups.LogInSignUpPopupComponents
{
	public partial class SignUpComponent : global::Xamarin.Forms.ContentView
	{
		public SignUpComponent()
		{
			// Builds the child controls from XAML; without this the view stays empty.
			InitializeComponent();
		}
	}
}
