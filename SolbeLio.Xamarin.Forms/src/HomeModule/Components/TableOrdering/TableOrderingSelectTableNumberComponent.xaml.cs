/*
 * Code-behind for a XAML view whose constructor only builds the layout defined in its markup.
 */
using System.Runtime.CompilerServices;
using SolbeLio.CoreModule.Enums;
using SolbeLio.CoreModule.Resources;
using SolbeLio.HomeModule.ViewModels;
using SolbeLio.Xamarin.Forms.CoreModule.Components.Buttons;
using SolbeLio.Xamarin.Forms.CoreModule.Components.Inputs;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SolbeLio.Xamarin.Forms.HomeModule.Components.TableOrdering
{
    public partial class TableOrderingSelectTableNumberComponent
    {
        public TableOrderingSelectTableNumberComponent()
        {
            // Loads the XAML and creates its named elements, so code that uses those elements must
            // run after this call.
            InitializeComponent();
        }
    }
}
