/*
 * Code-behind for a content view whose constructor only loads its XAML-defined layout.
 */
using Microsoft.Maui.Controls;
namespace SolbeLio.Maui.OrderingModule.Components.Product;
public partial class ProductCustomisationShimmerLoader : ContentView
{
    public ProductCustomisationShimmerLoader()
    {
        InitializeComponent();
    }
}
