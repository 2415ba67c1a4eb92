/*
 * A content view whose constructor only loads its paired XAML layout and adds no logic.
 */
using SolbeLio.CoreModule.Enums;
using SolbeLio.CoreModule.Resources;
using SolbeLio.HomeModule.ViewModels;
using SolbeLio.Maui.CoreModule.Toolbox;

namespace SolbeLio.Maui.HomeModule.Components.TableOrdering;

public partial class TableOrderingSelectTableNumberComponent : ContentView
{
    public TableOrderingSelectTableNumberComponent()
    {
        // Builds the XAML-declared controls, so named elements exist only after this call.
        InitializeComponent();
    }
}
