/*
 * Builds this component's XAML-defined view by calling InitializeComponent when it is constructed.
 */
namespace SolbeLio.Maui.OrderingModule.Popups.OrderSummaryPopupComponents;

public partial class OrderSummaryCartHeaderButtonsComponent
{
    public OrderSummaryCartHeaderButtonsComponent()
    {
        InitializeComponent();
    }
}
