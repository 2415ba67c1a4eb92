/*
 * Converts a Xamarin.Forms.Maps span into a NorratecMapSpan; the center keeps only its latitude
 * and longitude, and both degree extents are kept.
 */
namespace NORRATEC.Extensions.Xamarin
{
    using NORRATEC.Interfaces.Models;
    using global::Xamarin.Forms.Maps;

    public static class MapSpanExtensions
    {
        public static NorratecMapSpan ToNorratecMapSpan(this MapSpan mapSpan)
        {
            return new NorratecMapSpan(mapSpan.Center.ToNorratecPosition(), mapSpan.LatitudeDegrees, mapSpan.LongitudeDegrees);
        }
    }
}
