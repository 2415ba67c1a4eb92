/*
 * Content view whose layout comes entirely from its compiled XAML markup.
 */
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SolbeLio.Xamarin.Forms.OrderingModule.Components.Product
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ProductCustomisationShimmerLoader : ContentView
    {
        public ProductCustomisationShimmerLoader()
        {
            // Loads the XAML layout; named elements are null before this call.
            InitializeComponent();
        }
    }
}
