/*
 * Converts a NorratecMapSpan back into a Xamarin.Forms.Maps MapSpan; the center goes through
 * ToMapPosition, so only its latitude and longitude are kept.
 */
namespace NORRATEC.Extensions.Xamarin
{
    using NORRATEC.Interfaces.Models;
    using global::Xamarin.Forms.Maps;

    public static class NorratecMapSpanExtensions
    {
        public static MapSpan ToMapSpan(this NorratecMapSpan norratecMapSpan)
        {
            return new MapSpan(norratecMapSpan.Center.ToMapPosition(), norratecMapSpan.LatitudeDegrees, norratecMapSpan.LongitudeDegrees);
        }
    }
}
