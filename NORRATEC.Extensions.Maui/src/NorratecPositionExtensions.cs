/*
 * Turns a NorratecPosition into a MAUI Location that carries only latitude and longitude;
 * timestamp, altitude, accuracy and speed are dropped.
 */
using NORRATEC.Interfaces.Models;
using Microsoft.Maui.Devices.Sensors;

namespace NORRATEC.Extensions.Maui;

public static class NorratecPositionExtensions
{
    public static Location ToLocation(this NorratecPosition norratecPosition)
    {
        return new Location
        (
            latitude: norratecPosition.Latitude,
            longitude: norratecPosition.Longitude
        );
    }
}
