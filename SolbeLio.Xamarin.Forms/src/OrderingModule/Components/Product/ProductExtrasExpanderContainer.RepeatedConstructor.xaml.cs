using SolbeLio.OrderingModule.Models.Product;
using Xamarin.Forms;

namespace SolbeLio.Xamarin.Forms.OrderingModule.Components.Product
{
    public partial class ProductExtrasExpanderContainer : ContentView
    {
        public ProductExtrasExpanderContainer()
        {
            // Builds the XAML tree, which the tile bindings need to find the host by name.
            InitializeComponent();
        }
    }
}
