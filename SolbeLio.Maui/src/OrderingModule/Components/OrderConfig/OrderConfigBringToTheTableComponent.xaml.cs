/*
 * Code-behind for a compiled XAML content view; it adds no logic beyond loading its markup.
 */
using Microsoft.Maui.Controls.Xaml;
using Microsoft.Maui.Layouts;
using SolbeLio.Maui.CoreModule.Toolbox;

namespace SolbeLio.Maui.OrderingModule.Components.OrderConfig {

    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class OrderConfigBringToTheTableComponent : ContentView {

        public OrderConfigBringToTheTableComponent() {
            // Builds the child elements declared in the XAML.
            InitializeComponent();
        }
    }
}
