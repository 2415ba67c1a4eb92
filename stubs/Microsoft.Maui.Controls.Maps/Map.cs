// Stand-in for Microsoft.Maui.Controls.Maps: the map view. With no map on this machine, a move shows the
// asked region at once.
using Microsoft.Maui.Maps;

namespace Microsoft.Maui.Controls.Maps;

/// <summary>
/// A map showing a region; <see cref="VisibleRegion"/> is the region in view.
/// </summary>
public class Map : View
{
    public static readonly BindableProperty MapTypeProperty =
        BindableProperty.Create(nameof(MapType), typeof(MapType), typeof(Map), MapType.Street);

    public static readonly BindableProperty IsShowingUserProperty =
        BindableProperty.Create(nameof(IsShowingUser), typeof(bool), typeof(Map), false);

    private MapSpan? _visibleRegion;

    public MapType MapType
    {
        get => (MapType)GetValue(MapTypeProperty);
        set => SetValue(MapTypeProperty, value);
    }

    public bool IsShowingUser
    {
        get => (bool)GetValue(IsShowingUserProperty);
        set => SetValue(IsShowingUserProperty, value);
    }

    /// <summary>
    /// The region in view; null until the map has been moved.
    /// </summary>
    public MapSpan? VisibleRegion
    {
        get => _visibleRegion;
        private set
        {
            _visibleRegion = value;
            OnPropertyChanged();
        }
    }

    /// <summary>
    /// Brings <paramref name="mapSpan"/> into view.
    /// </summary>
    public void MoveToRegion(MapSpan mapSpan)
    {
        ArgumentNullException.ThrowIfNull(mapSpan);
        VisibleRegion = mapSpan;
    }
}
