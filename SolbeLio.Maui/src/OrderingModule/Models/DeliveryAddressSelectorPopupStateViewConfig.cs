/*
 * Holds what the delivery-address selector popup shows for one state: the view, plus the margin
 * and vertical placement of its main container.
 */
namespace SolbeLio.Maui.OrderingModule.Models;

public class DeliveryAddressSelectorPopupStateViewConfig
{
    public View StateView { get; }

    public Thickness MainContainerMargin { get; }

    public LayoutOptions MainContainerVerticalOptions { get; }

    /// <summary>
    /// Takes the vertical options before the margin, so mind the argument order.
    /// </summary>
    public DeliveryAddressSelectorPopupStateViewConfig(View stateView, LayoutOptions mainContainerVerticalOptions, Thickness mainContainerMargin)
    {
        StateView = stateView;
        MainContainerMargin = mainContainerMargin;
        MainContainerVerticalOptions = mainContainerVerticalOptions;
    }

}
