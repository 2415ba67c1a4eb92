/*
 * A content view whose code-behind does nothing but load its XAML markup when constructed.
 */
using SolbeLio.CoreModule.Resources;
using SolbeLio.CoreModule.Toolbox;
using SolbeLio.Xamarin.Forms.CoreModule.Toolbox;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SolbeLio.Xamarin.Forms.OrderingModule.Popups.OrderSummaryPopupComponents
{
    public partial class CartMemberDiscountDollarsComponent : ContentView
    {
        public CartMemberDiscountDollarsComponent()
        {
            // Builds the elements declared in markup; any code added to this constructor that uses
            // them must come after this call.
            InitializeComponent();
        }
    }
}
