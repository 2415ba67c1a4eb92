using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SolbeLio.Xamarin.Forms.HomeModule.Pages.HomePageComponents
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class HomePageMemberView : ContentView
    {
    }
}
