/*
 * Code-behind for a XAML content view whose only logic is loading its markup when constructed.
 */
using SolbeLio.CoreModule.Resources;
using SolbeLio.CoreModule.Toolbox;
using SolbeLio.Maui.CoreModule.Components.Buttons;
using static SolbeLio.Maui.CoreModule.Toolbox.Styles;
using SolbeLio.OrderingModule.ViewModels;

namespace SolbeLio.Maui.OrderingModule.Popups.OrderSummaryPopupComponents;

public partial class OrderSummaryCartEmptyView : ContentView
{
    #region Constructors
    
    public OrderSummaryCartEmptyView()
    {
        // Builds the elements declared in the paired XAML file; without this call the view shows
        // nothing.
        InitializeComponent();
    }
    #endregion
}
