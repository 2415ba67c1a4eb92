using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SolbeLio.Xamarin.Forms.CoreModule.Components;

/// <summary>
/// Payment method tile component.
/// </summary>
[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class PaymentMethodTile : ContentView
{
}
