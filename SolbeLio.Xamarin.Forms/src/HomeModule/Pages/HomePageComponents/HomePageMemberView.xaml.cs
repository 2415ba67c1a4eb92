/*
 * Code-behind for a XAML content view whose constructor does nothing beyond building its declared
 * layout.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SolbeLio.Xamarin.Forms.HomeModule.Pages.HomePageComponents
{
    public partial class HomePageMemberView : ContentView
    {
        public HomePageMemberView()
        {
            // Named elements from the XAML stay unset until this call creates them.
            InitializeComponent();
        }
    }
}
