/*
 * A MAUI content view whose constructor only builds the layout declared in its XAML.
 */
using Microsoft.Maui.Controls;

namespace SolbeLio.Maui.HomeModule.Components.TableOrdering
{
    public partial class TableOrderingScanningComponent : ContentView
    {
        public TableOrderingScanningComponent()
        {
            // Without this generated call, the view shows none of its XAML content.
            InitializeComponent();
        }
    }
}
