/*
 * Code-behind for a Xamarin.Forms view whose content comes entirely from its XAML markup.
 */
using Xamarin.Forms;

namespace SolbeLio.Xamarin.Forms.OrderingModule.Popups.OrderSummaryPopupComponents
{
    public partial class CheckoutDiscountDollarsComponent: ContentView
    {
        #region Constructors
        public CheckoutDiscountDollarsComponent()
        {
            // Builds the markup-declared elements; named elements are null before this runs.
            InitializeComponent();
        }
        #endregion
    }
}
