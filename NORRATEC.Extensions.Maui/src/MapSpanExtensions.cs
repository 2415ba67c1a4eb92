using NORRATEC.Interfaces.Models;
using Microsoft.Maui.Maps;

namespace NORRATEC.Extensions.Maui;

public static class MapSpanExtensions
{
    public static NorratecMapSpan ToNorratecMapSpan(this MapSpan mapSpan)
    {
        // The center goes through ToNorratecPosition, so any missing altitude, accuracy or speed
        // on it becomes 0.
        return new NorratecMapSpan
        (
            center: mapSpan.Center.ToNorratecPosition(),
            latitudeDegrees: mapSpan.LatitudeDegrees,
            longitudeDegrees: mapSpan.LongitudeDegrees
        );
    }
}
