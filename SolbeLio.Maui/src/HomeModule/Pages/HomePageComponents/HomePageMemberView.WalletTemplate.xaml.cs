/*
 * Builds a data template that wraps a wallet component in a container, shown only while the
 * nearest ancestor HomeViewModel reports the wallet enabled, with balance, state and tap command
 * bound against that view model.
 */
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using SolbeLio.HomeModule.ViewModels;
using SolbeLio.Maui.HomeModule.Components.Dashboard;

namespace SolbeLio.Maui.HomeModule.Pages.HomePageComponents;

public partial class HomePageMemberView : ContentView
{
	private static DataTemplate CreateWalletTemplate()
	{
		return new DataTemplate(() =>
		{
			var container = new ContentView();
			container.BindingContext = null;
			// The relative source walks up to the first ancestor whose binding context is a
			// HomeViewModel, so visibility follows IsWalletEnabled whatever item the template
			// receives.
			container.SetBinding(VisualElement.IsVisibleProperty, new Binding(
				nameof(HomeViewModel.IsWalletEnabled),
				source: new RelativeBindingSource(RelativeBindingSourceMode.FindAncestorBindingContext, typeof(HomeViewModel))));

			var wallet = new WalletComponent();
			// Setting the view model itself as the wallet's context lets the source-less bindings
			// below resolve against HomeViewModel.
			wallet.SetBinding(BindableObject.BindingContextProperty, new Binding(
				".",
				source: new RelativeBindingSource(RelativeBindingSourceMode.FindAncestorBindingContext, typeof(HomeViewModel))));
			wallet.Margin = new Thickness(20, 0);
			wallet.SetBinding(WalletComponent.BalanceProperty, new Binding("Member.WalletBalance.Balance"));
			wallet.SetValue(WalletComponent.CurrentInPlayProperty, "Harbor Table Rewards");
			wallet.SetBinding(WalletComponent.StateProperty, new Binding(nameof(HomeViewModel.WalletState)));

			var tap = new TapGestureRecognizer();
			tap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding(nameof(HomeViewModel.WalletTapCommand)));
			wallet.GestureRecognizers.Add(tap);

			container.Content = wallet;
			return container;
		});
	}
}
