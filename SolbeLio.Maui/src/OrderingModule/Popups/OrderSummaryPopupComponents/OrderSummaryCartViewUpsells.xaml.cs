/*
 * Code-behind for a content view whose constructor only loads its XAML-defined layout.
 */
namespace SolbeLio.Maui.OrderingModule.Popups.OrderSummaryPopupComponents;

public partial class OrderSummaryCartViewUpsells : ContentView
{
    public OrderSummaryCartViewUpsells()
    {
        InitializeComponent();
    }
}
