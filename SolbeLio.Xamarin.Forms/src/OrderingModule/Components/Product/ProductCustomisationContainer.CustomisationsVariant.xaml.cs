using BusinessLogic.Core.Models.App.Customisation;
using BusinessLogic.Core.Models.Product;
using NORRATEC.DependencyInjection;
using ReactiveUI;
using SolbeLio.OrderingModule.Models.Product;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SolbeLio.Xamarin.Forms.OrderingModule.Components.Product
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ProductCustomisationContainer : ContentView
    {

        /// <summary>
        /// Holds no logic of its own; the heading and list bind to Done, Source and Customisations
        /// on the inherited BindingContext.
        /// </summary>
        public ProductCustomisationContainer()
        {


            // Must run first so the XAML tree exists before any bindings apply.
            this.InitializeComponent();

        }
    }
}
