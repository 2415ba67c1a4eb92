/*
 * Gives the content view a parameterless constructor that builds its visual tree from markup
 * compiled ahead of time, as the XamlCompilation attribute requests.
 */
using Xamarin.CommunityToolkit.UI.Views;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using SolbeLio.CoreModule.Resources;
using SolbeLio.OrderingModule.Commands;
using SolbeLio.OrderingModule.Models.Product;
using ApiService.DTO.Enums;
using SolbeLio.Xamarin.Forms.CoreModule.Toolbox;

namespace SolbeLio.Xamarin.Forms.OrderingModule.Components.Product
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ProductIngredientExpanderContainer : ContentView
    {
        public ProductIngredientExpanderContainer()
        {
            // Named elements from the markup exist only after this call, so any code that uses
            // them must come after it.
            InitializeComponent();
        }
    }
}
