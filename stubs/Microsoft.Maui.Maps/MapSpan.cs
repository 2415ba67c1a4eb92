// Stand-in for Microsoft.Maui.Maps: the region of a map in view.
namespace Microsoft.Maui.Maps;

/// <summary>
/// A region of the map: its center and the degrees of latitude and longitude it spans.
/// </summary>
public sealed class MapSpan
{
    public MapSpan(Location center, double latitudeDegrees, double longitudeDegrees)
    {
        Center = center;
        LatitudeDegrees = latitudeDegrees;
        LongitudeDegrees = longitudeDegrees;
    }

    public Location Center { get; }

    public double LatitudeDegrees { get; }

    public double LongitudeDegrees { get; }
}
