/*
 * Code-behind for a ContentView whose layout comes entirely from its XAML file.
 */
using SolbeLio.CoreModule.Toolbox;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
namespace SolbeLio.Xamarin.Forms.OrderingModule.Popups.OrderSummaryPopupComponents
{ 
	[XamlFilePath("OrderingModule/Popups/OrderSummaryPopupComponents/OrderSummaryCartEmptyView.xaml")]
    public partial class OrderSummaryCartEmptyView : ContentView
    {
        
        public OrderSummaryCartEmptyView ()
        {
             
            // Loads the controls declared in the XAML; without this call the view shows nothing.
            InitializeComponent ();
        }
    }
}
