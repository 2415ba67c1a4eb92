/*
 * Builds in code the data template for the last-order card on the member home view: each instance
 * wraps a new card in a ContentView, points the card at the nearest HomeViewModel up the tree,
 * binds its order, balance and commands, and shows it only while no order is being placed and a
 * latest order exists.
 */
namespace SolbeLio.Maui.HomeModule.Pages.HomePageComponents;

using global::CommunityToolkit.Maui.Converters;
using global::Microsoft.Maui;
using global::Microsoft.Maui.Controls;
using global::Microsoft.Maui.Controls.Internals;
using global::SolbeLio.HomeModule.ViewModels;
using global::SolbeLio.Maui.HomeModule.Components.Dashboard;

public partial class HomePageMemberView : ContentView
{
	private DataTemplate LoadDataTemplate()
	{
		return new DataTemplate(() =>
		{
			var templateRoot = new ContentView();
			var lastOrderComponent = new LastOrderCardComponent();

			// A name scope on the wrapper lets the card be found by its registered name inside
			// each template instance.
			var nameScope = new NameScope();
			NameScope.SetNameScope(templateRoot, nameScope);
			((INameScope)nameScope).RegisterName("LastOrderComponent", lastOrderComponent);
			if (lastOrderComponent.StyleId == null)
			{
				lastOrderComponent.StyleId = "LastOrderComponent";
			}

			// The wrapper follows the card's visibility, so a hidden card leaves no empty wrapper
			// behind.
			templateRoot.SetBinding(VisualElement.IsVisibleProperty, new Binding(nameof(VisualElement.IsVisible), source: lastOrderComponent));

			// The bindings below have no source, so they resolve against this context and read
			// HomeViewModel properties.
			lastOrderComponent.SetBinding(BindableObject.BindingContextProperty, new Binding(".",
				source: new RelativeBindingSource(RelativeBindingSourceMode.FindAncestorBindingContext, typeof(HomeViewModel))));
			lastOrderComponent.Margin = new Thickness(20d, 0d);
			// The card reads these through its own properties; fed from the home view model.
			lastOrderComponent.SetBinding(LastOrderCardComponent.LastOrderProperty, new Binding(nameof(HomeViewModel.LatestOrder)));
			lastOrderComponent.SetBinding(LastOrderCardComponent.MemberBalanceModelProperty, new Binding("Member.BalanceModel"));
			lastOrderComponent.SetBinding(LastOrderCardComponent.DetailsCommandProperty, new Binding(nameof(HomeViewModel.OpenLatestOrderDetails)));
			lastOrderComponent.SetBinding(LastOrderCardComponent.OrderAgainCommandProperty, new Binding(nameof(HomeViewModel.OrderLatestOrderAgain)));

			// With the All condition both inputs must be true: a null CurrentlyPlacedOrder and a
			// set LatestOrder show the card, and any placed order hides it.
			var visibilityBinding = new MultiBinding
			{
				Converter = new VariableMultiValueConverter { ConditionType = MultiBindingCondition.All }
			};
			visibilityBinding.Bindings.Add(new Binding(nameof(HomeViewModel.CurrentlyPlacedOrder),
				converter: new IsNullConverter(),
				source: new RelativeBindingSource(RelativeBindingSourceMode.FindAncestorBindingContext, typeof(HomeViewModel))));
			visibilityBinding.Bindings.Add(new Binding(nameof(HomeViewModel.LatestOrder),
				converter: new IsNotNullConverter(),
				source: new RelativeBindingSource(RelativeBindingSourceMode.FindAncestorBindingContext, typeof(HomeViewModel))));
			lastOrderComponent.SetBinding(VisualElement.IsVisibleProperty, visibilityBinding);

			templateRoot.Content = lastOrderComponent;
			return templateRoot;
		});
	}
}
