/*
 * A MAUI view that builds its content through InitializeComponent on construction.
 */
using SolbeLio.StoresModule.Models;

namespace SolbeLio.Maui.StoresModule.Components;

public partial class RegionSearchSuggestionTile : ContentView
{
    public RegionSearchSuggestionTile()
    {
        InitializeComponent();
    }
}
