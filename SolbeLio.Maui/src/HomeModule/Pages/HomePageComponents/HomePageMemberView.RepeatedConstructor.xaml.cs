/*
 * Creates the member view from its XAML layout.
 */
using NORRATEC.Maui.Root.Views;
using NORRATEC.Mvvm.Maui;

namespace SolbeLio.Maui.HomeModule.Pages.HomePageComponents;

public partial class HomePageMemberView : ContentView
{
	public HomePageMemberView()
	{
		// Builds the child controls declared in XAML.
		InitializeComponent();
	}
}
