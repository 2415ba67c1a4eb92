/*
 * MAUI content view code-behind whose constructor builds the layout declared in XAML.
 */
using SolbeLio.HomeModule.ViewModels;

namespace SolbeLio.Maui.HomeModule.Pages.HomePageComponents;

public partial class HomePageMemberView : ContentView
{
	public HomePageMemberView()
	{
		// Named XAML elements stay unassigned until this call has run.
		InitializeComponent();
	}
}
