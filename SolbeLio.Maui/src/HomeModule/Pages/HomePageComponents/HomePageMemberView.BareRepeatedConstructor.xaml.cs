/*
 * Creates the member view and loads its XAML-defined content when constructed.
 */
namespace SolbeLio.Maui.HomeModule.Pages.HomePageComponents;

using Microsoft.Maui.Controls;

public partial class HomePageMemberView: ContentView
{
	public HomePageMemberView()
	{
		// Named XAML elements stay null until this call builds them.
		this.InitializeComponent();
	}
}
