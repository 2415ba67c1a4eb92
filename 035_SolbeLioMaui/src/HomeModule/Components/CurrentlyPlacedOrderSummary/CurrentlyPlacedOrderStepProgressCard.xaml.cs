using Microsoft.Maui.Controls.Xaml;
using System.Linq.Expressions;
using SolbeLio.CommonModule.Enums;
using SolbeLio.CoreModule.Models;
using SolbeLio.CoreModule.Toolbox;
using SolbeLio.HomeModule.ViewModels;
using SolbeLio.Maui.CoreModule.Components.BaseComponents;
using Styles = SolbeLio.Maui.CoreModule.Toolbox.Styles;

namespace SolbeLio.Maui.HomeModule.Components.CurrentlyPlacedOrderSummary;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class CurrentlyPlacedOrderStepProgressCard : ContentView
{
    /// <summary>
    /// Holds the tracker for the current order on the home screen; it has no behaviour of its own.
    /// </summary>
    public CurrentlyPlacedOrderStepProgressCard()
    {
        InitializeComponent();
    }

}
