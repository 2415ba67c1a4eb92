using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SolbeLio.Xamarin.Forms.CoreModule.Components.PastOrders
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PastOrderComponent : ContentView
    {
        /// <summary>
        /// Partial class; PastOrder, commands and padding bindings reference this view by x:Name.
        /// </summary>
        public PastOrderComponent()
        {
            // Builds the XAML tree before any binding to PastOrderComponentHost can resolve.
            InitializeComponent();
        }
    }
}
