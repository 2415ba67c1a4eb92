/*
 * Defines a reusable MAUI content view whose layout comes from XAML markup.
 */
using Microsoft.Maui.Controls;

namespace SolbeLio.Maui.HomeModule.Components.ArrivalInfo;

public partial class ArrivalAreaTile : ContentView
{
    public ArrivalAreaTile()
    {
        // Builds the controls declared in the XAML, so it must run before they are used.
        InitializeComponent();
    }
}
