/*
 * Declares a dashboard view whose layout is defined in XAML markup and loaded at construction.
 */
using System.CodeDom.Compiler;
using SolbeLio.Maui.CoreModule.Components.Buttons;
using SolbeLio.Maui.CoreModule.Toolbox;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;

namespace SolbeLio.Maui.HomeModule.Components.Dashboard;

public partial class OrderPaymentFailedTile : ContentView
{
    /// <summary>
    /// Builds the XAML-declared child elements, which are unavailable until this call runs.
    /// </summary>
    public OrderPaymentFailedTile() => InitializeComponent();
}
