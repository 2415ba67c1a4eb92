/*
 * Rebuilds a MAUI MapSpan from a NorratecMapSpan; the center passes through ToLocation, so only
 * its latitude and longitude carry over.
 */
using NORRATEC.Interfaces.Models;
using Microsoft.Maui.Maps;

namespace NORRATEC.Extensions.Maui;

public static class NorratecMapSpanExtensions
{
    public static MapSpan ToMapSpan(this NorratecMapSpan norratecMapSpan)
    {
        return new MapSpan(
            norratecMapSpan.Center.ToLocation(),
            norratecMapSpan.LatitudeDegrees,
            norratecMapSpan.LongitudeDegrees
        );
    }
}
