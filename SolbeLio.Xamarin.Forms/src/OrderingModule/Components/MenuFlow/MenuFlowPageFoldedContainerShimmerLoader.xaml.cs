/*
 * Xamarin.Forms stack layout with no logic of its own; the constructor loads its content from XAML
 * compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using SolbeLio.Xamarin.Forms.CoreModule.Toolbox;

namespace SolbeLio.Xamarin.Forms.OrderingModule.Components.MenuFlow
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MenuFlowPageFoldedContainerShimmerLoader : StackLayout
    {
        public MenuFlowPageFoldedContainerShimmerLoader()
        {
            InitializeComponent();
        }
    }
}
