/*
 * Code-behind for a XAML banner view whose markup is compiled at build time.
 */
using Xamarin.Forms.Xaml;

namespace SolbeLio.Xamarin.Forms.StoresModule.Components
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NoOnlineOrdersBanner
    {
        /// <summary>
        /// InitializeComponent builds the elements declared in the matching XAML file.
        /// </summary>
        public NoOnlineOrdersBanner() => InitializeComponent();
    }
}
