/*
 * Code-behind for a compiled XAML badge view; its constructor only loads the layout defined in
 * XAML.
 */
using SolbeLio.Xamarin.Forms.CoreModule.Toolbox;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SolbeLio.Xamarin.Forms.CoreModule.Components.Tags
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NewBadge
    {
        public NewBadge()
        {
            InitializeComponent();
        }
    }
}
