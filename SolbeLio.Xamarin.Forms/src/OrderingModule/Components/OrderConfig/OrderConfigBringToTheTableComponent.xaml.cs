/*
 * Code-behind for a XAML-defined ContentView whose markup is compiled at build time and loaded on
 * construction.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SolbeLio.Xamarin.Forms.OrderingModule.Components.OrderConfig
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class OrderConfigBringToTheTableComponent : ContentView
    {
        public OrderConfigBringToTheTableComponent()
        {
            // Builds the view tree declared in the paired XAML before the view is used.
            InitializeComponent();
        }
    }
}
