/*
 * Code-behind for a MAUI ContentView whose layout is defined in XAML.
 */
namespace SolbeLio.Maui.HomeModule.Components.TableOrdering;

public partial class TableOrderingFloatingButton : ContentView
{
	public TableOrderingFloatingButton()
    {
        // Builds the XAML-declared content; named elements are unset until this runs.
        InitializeComponent();
    }
}
