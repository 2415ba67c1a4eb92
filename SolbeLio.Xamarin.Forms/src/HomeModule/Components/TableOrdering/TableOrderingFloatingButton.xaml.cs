/*
 * Defines a Xamarin.Forms content view whose layout comes from its XAML markup, which the
 * constructor loads.
 */
using SolbeLio.Xamarin.Forms.CoreModule.Behaviors;
using SolbeLio.Xamarin.Forms.CoreModule.Toolbox;
using SolbeLio.CoreModule.Toolbox;
using SolbeLio.CoreModule.Resources;
using SolbeLio.HomeModule.ViewModels;
using SolbeLio.Xamarin.Forms.CoreModule.Components.BaseComponents;
using Xamarin.CommunityToolkit.Extensions;
using Xamarin.Forms;

namespace SolbeLio.Xamarin.Forms.HomeModule.Components.TableOrdering;

public partial class TableOrderingFloatingButton : ContentView
{
    public TableOrderingFloatingButton()
    {
        // InitializeComponent is generated from the XAML, and elements named there stay null until
        // it runs, so any constructor code using them must follow it.
        InitializeComponent();
    }
}
