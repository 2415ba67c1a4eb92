using SolbeLio.Xamarin.Forms.CoreModule.Components.Frames;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SolbeLio.Xamarin.Forms.OrderingModule.Components.Product
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ProductExtrasExpanderContainer : ContentView
    {
        /// <summary>
        /// Extras are listed by the XAML control template; the pill's tap command is chosen by the
        /// item's quantity.
        /// </summary>
        public ProductExtrasExpanderContainer()
        {
            // Loads the XAML template, where a nonzero quantity switches tapping from increase to
            // decrease.
            InitializeComponent();
        }
    }
}
