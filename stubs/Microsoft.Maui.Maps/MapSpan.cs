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

    /// <summary>
    /// The region around <paramref name="center"/> that reaches <paramref name="radius"/> in every direction:
    /// a degree of latitude is a fixed length on the earth, a degree of longitude shrinks with the latitude's cosine.
    /// </summary>
    public static MapSpan FromCenterAndRadius(Location center, Distance radius)
    {
        const double earthCircumferenceKm = 2 * Math.PI * 6371;
        var latitudeDegrees = radius.Kilometers / earthCircumferenceKm * 360;
        var longitudeDegrees = radius.Kilometers / (earthCircumferenceKm * Math.Cos(center.Latitude * Math.PI / 180)) * 360;
        return new MapSpan(center, 2 * latitudeDegrees, 2 * longitudeDegrees);
    }
}
