using System.CodeDom.Compiler;
using SolbeLio.Xamarin.Forms.CoreModule.Components.Buttons;
using SolbeLio.Xamarin.Forms.CoreModule.Toolbox;
using Xamarin.Forms.PancakeView;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SolbeLio.Xamarin.Forms.HomeModule.Components.Dashboard;

public partial class OrderPaymentFailedTile : ContentView
{
    /// <summary>
    /// Sets no BindingContext, so the XAML bindings expect a HomeViewModel from the host.
    /// </summary>
    public OrderPaymentFailedTile() => InitializeComponent();
}
