using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SolbeLio.Xamarin.Forms.OrderingModule.Components.MenuFlow {
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MenuFlowPageContainer : ContentView {
        public MenuFlowPageContainer() {
            // Builds the XAML tree, including the ContainerHost name that tile bindings use.
            InitializeComponent();
        }
    }
}
