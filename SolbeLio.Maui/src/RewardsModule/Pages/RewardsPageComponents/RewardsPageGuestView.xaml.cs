/*
 * Code-behind that only loads the XAML layout of the rewards page guest view.
 */
using Microsoft.Maui.Controls.Xaml;
using SolbeLio.RewardsModule.ViewModels;

namespace SolbeLio.Maui.RewardsModule.Pages.RewardsPageComponents;

public partial class RewardsPageGuestView
{
	public RewardsPageGuestView()
	{
		InitializeComponent();
	}

}
