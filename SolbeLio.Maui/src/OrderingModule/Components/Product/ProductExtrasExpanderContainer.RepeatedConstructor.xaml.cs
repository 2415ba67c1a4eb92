/*
 * Code-behind constructor for a ContentView whose markup is compiled with the class rather than
 * parsed at runtime.
 */
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;

namespace SolbeLio.Maui.OrderingModule.Components.Product
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ProductExtrasExpanderContainer : ContentView
    {
        public ProductExtrasExpanderContainer()
        {
            // Builds the XAML-declared content; named elements are null until this call returns.
            InitializeComponent();
        }
    }
}
