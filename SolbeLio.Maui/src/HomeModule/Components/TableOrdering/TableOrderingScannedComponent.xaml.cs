/*
 * A MAUI content view whose layout comes entirely from its paired XAML markup.
 */
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;

namespace SolbeLio.Maui.HomeModule.Components.TableOrdering;

public partial class TableOrderingScannedComponent : ContentView
{
	public TableOrderingScannedComponent()
	{
		// Builds the XAML-declared children; without this call the view stays empty.
		InitializeComponent();
	}
}
