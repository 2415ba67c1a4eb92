/*
 * Code-behind for a vertical stack layout defined by its XAML markup.
 */
using SolbeLio.Maui.CommonModule.Components;
using SolbeLio.Maui.CoreModule.Toolbox;

namespace SolbeLio.Maui.OrderingModule.Components.MenuFlow;

public partial class MenuFlowPageFoldedContainerShimmerLoader : VerticalStackLayout
{
    public MenuFlowPageFoldedContainerShimmerLoader()
    {
        // Builds the XAML-declared children before anything uses them.
        InitializeComponent();
    }
}
