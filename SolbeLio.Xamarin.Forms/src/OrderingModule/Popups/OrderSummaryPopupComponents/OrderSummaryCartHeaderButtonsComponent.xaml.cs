/*
 * Code-behind for a XAML-defined ContentView whose constructor only loads its markup.
 */
using SolbeLio.CoreModule.Resources;
using SolbeLio.CoreModule.Toolbox;
using SolbeLio.OrderingModule.ViewModels;

using Xamarin.CommunityToolkit.Effects;
using Xamarin.Forms;
using Xamarin.Forms.PancakeView;
using Xamarin.Forms.Xaml;


namespace SolbeLio.Xamarin.Forms.OrderingModule.Popups.OrderSummaryPopupComponents
{
    public partial class OrderSummaryCartHeaderButtonsComponent : ContentView
    {
        public OrderSummaryCartHeaderButtonsComponent()
        {
            // InitializeComponent builds the views declared in the XAML, so named elements stay
            // null until it runs.
            InitializeComponent();
        }
    }
}
