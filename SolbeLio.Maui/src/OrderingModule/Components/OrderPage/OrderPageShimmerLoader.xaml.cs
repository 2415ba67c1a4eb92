/*
 * A Grid view whose content is built from its paired XAML markup when constructed.
 */
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;
using SolbeLio.Maui.CommonModule.Components;

namespace SolbeLio.Maui.OrderingModule.Components.OrderPage;

public partial class OrderPageShimmerLoader : Grid
{
	public OrderPageShimmerLoader()
	{
		InitializeComponent();
	}
}
