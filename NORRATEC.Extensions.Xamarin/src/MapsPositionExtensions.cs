/*
 * Converts a Xamarin.Forms.Maps position into a NorratecPosition that carries only latitude and
 * longitude; its other fields are not set here.
 */
namespace NORRATEC.Extensions.Xamarin
{
    using NORRATEC.Interfaces.Models;
    using MapPosition = global::Xamarin.Forms.Maps.Position;

    public static class MapsPositionExtensions
    {
        public static NorratecPosition ToNorratecPosition(this MapPosition position)
        {
            return new NorratecPosition(position.Latitude, position.Longitude);
        }
    }
}
