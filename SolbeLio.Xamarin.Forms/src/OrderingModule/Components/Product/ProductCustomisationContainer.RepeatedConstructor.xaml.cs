using Xamarin.CommunityToolkit.Helpers;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SolbeLio.Xamarin.Forms.OrderingModule.Components.Product
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ProductCustomisationContainer : ContentView
    {
        public ProductCustomisationContainer()
        {
            // Builds the XAML tree, whose bindings read Product and commands from this view, not
            // BindingContext.
            InitializeComponent();
        }
    }
}
