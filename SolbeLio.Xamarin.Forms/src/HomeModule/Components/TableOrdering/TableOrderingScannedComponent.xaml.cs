/*
 * Code-behind for a Xamarin.Forms view whose layout and content come entirely from its paired XAML
 * markup.
 */
using SolbeLio.CoreModule.Resources;
using SolbeLio.Xamarin.Forms.CoreModule.Toolbox;
using Xamarin.Forms;

namespace SolbeLio.Xamarin.Forms.HomeModule.Components.TableOrdering
{
    public partial class TableOrderingScannedComponent : ContentView
    {
        public TableOrderingScannedComponent()
        {
            // Builds the XAML-declared element tree; named elements stay unset until this call
            // runs.
            InitializeComponent();
        }
    }
}
