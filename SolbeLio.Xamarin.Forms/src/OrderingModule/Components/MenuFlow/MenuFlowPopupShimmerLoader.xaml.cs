/*
 * Code-behind for a reusable content view whose layout comes from paired XAML, compiled at build
 * time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SolbeLio.Xamarin.Forms.OrderingModule.Components.MenuFlow
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MenuFlowPopupShimmerLoader : ContentView
    {
        public MenuFlowPopupShimmerLoader()
        {
            // Builds the XAML-declared children; without this call the view renders empty.
            InitializeComponent();
        }
    }
}
