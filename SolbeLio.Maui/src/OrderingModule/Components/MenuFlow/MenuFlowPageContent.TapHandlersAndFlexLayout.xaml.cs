using System.Runtime.CompilerServices;
using Microsoft.Maui.Graphics.Text;
using Microsoft.Maui.Layouts;
using SolbeLio.OrderingModule.Models.MenuFlow;

namespace SolbeLio.Maui.OrderingModule.Components.MenuFlow;

public partial class MenuFlowPageContent : ContentView
{
	#region Constructor and fields

	#endregion

	#region Command handlers

	/// <summary>
	/// Runs the add-more command; the page model works out CanAddMore itself (its setter is
	/// private), so the handler leaves it alone.
	/// </summary>
	private void AddMoreButton_Clicked(object? sender, EventArgs e)
	{
		AddMoreCommand?.Execute(this);
	}

	private void RemoveButton_Clicked(object? sender, EventArgs e)
	{
		RemoveButtonCommand?.Execute(this);
	}

	#endregion

	#region Private methods

	/// <summary>
	/// Expects the tap parameter to be a view whose BindingContext is a SolbeLioMenuFlowProduct;
	/// otherwise the command receives null.
	/// </summary>
	private void ProductFrame_Tapped(object? sender, TappedEventArgs e) =>
		ProductTappedCommand?.Execute(((e.Parameter as View)?.BindingContext as SolbeLioMenuFlowProduct));

	private FlexLayout CreateAvailableProductsLayout(DataTemplate productTemplate)
	{
		var layout = new FlexLayout
		{
			Margin = new Thickness(33, 0, 33, 20),
			AlignContent = FlexAlignContent.End,
			AlignItems = FlexAlignItems.Start,
			Direction = FlexDirection.Column,
			JustifyContent = FlexJustify.End,
			Wrap = FlexWrap.Wrap
		};

		// Binds against this view, not its BindingContext, so the grid follows PageModel changes.
		layout.SetBinding(BindableLayout.ItemsSourceProperty, new Binding("PageModel.AvailableProducts", source: this));
		BindableLayout.SetItemTemplate(layout, productTemplate);

		return layout;
	}

	#endregion
}
