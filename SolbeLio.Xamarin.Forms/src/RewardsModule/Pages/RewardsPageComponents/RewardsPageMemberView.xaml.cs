/*
 * Code-behind for a Xamarin.Forms content view whose layout comes from the XAML file named in its
 * attribute.
 */
using SolbeLio.Xamarin.Forms.CoreModule.Toolbox;
using Xamarin.Forms;
using Text = SolbeLio.CoreModule.Resources.TextResources;

namespace SolbeLio.Xamarin.Forms.RewardsModule.Pages.RewardsPageComponents
{
    [global::Xamarin.Forms.Xaml.XamlFilePath("RewardsModule/Pages/RewardsPageComponents/RewardsPageMemberView.xaml")]
    public partial class RewardsPageMemberView : ContentView
    {
        public RewardsPageMemberView()
        {
            // Loads the XAML markup and builds the child controls; without this call the view
            // stays empty.
            InitializeComponent();
        }
    }
}
