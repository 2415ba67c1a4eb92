using System.Windows.Input;

using Microsoft.Maui.Controls.Maps;

using SolbeLio.CoreModule.Models;
using SolbeLio.CoreModule.Toolbox;

namespace SolbeLio.Maui.StoresModule.Components;

/// <summary>
/// Represents a map pin for a store location
/// </summary>
public class CustomPin : Pin
{
    /// <summary>
    /// Marker image path for a pin in its default state.
    /// </summary>
    public static string MapMarker => PngPaths.MapMarker;

    /// <summary>
    /// Marker image path used when the store is selected.
    /// </summary>
    public static string SelectedMapMarker => PngPaths.SelectedMapMarker;

    /// <summary>
    /// Marker image path used for a favorite store.
    /// </summary>
    public static string FavoriteMapMarker => PngPaths.FavoriteMapMarker;

    public string? Name { get; set; }

    public SolbeLioLocationModel? SolbeLioLocation { get; set; }

    /// <summary>
    /// Gets or sets the clicked command
    /// </summary>
    public ICommand? ClickedCommand { get; set; }

}
