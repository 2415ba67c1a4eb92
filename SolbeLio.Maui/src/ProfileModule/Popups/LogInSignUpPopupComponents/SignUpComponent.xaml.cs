/*
 * A content view that only builds the layout declared in its XAML.
 */
namespace SolbeLio.Maui.ProfileModule.Popups.LogInSignUpPopupComponents;

public partial class SignUpComponent : ContentView
{
	public SignUpComponent()
    {
		// Creates the XAML-declared elements; named elements stay null until this runs.
		InitializeComponent();
	}
}
