/*
 * Settings for listening to location updates: the desired accuracy and the minimum time between
 * updates. The constructors chain to the two-argument one, so omitted values default to
 * GeolocationAccuracy.Default and one second.
 */
namespace NORRATEC.Services.Maui.Models;

public class GeolocationListeningRequest
{
    public GeolocationListeningRequest() : this(Microsoft.Maui.Devices.Sensors.GeolocationAccuracy.Default)
    {
    }

    public GeolocationListeningRequest(Microsoft.Maui.Devices.Sensors.GeolocationAccuracy accuracy) : this(accuracy, TimeSpan.FromSeconds(1))
    {
    }

    public GeolocationListeningRequest(Microsoft.Maui.Devices.Sensors.GeolocationAccuracy accuracy, TimeSpan minimumTime)
    {
        DesiredAccuracy = accuracy;
        MinimumTime = minimumTime;
    }

    public Microsoft.Maui.Devices.Sensors.GeolocationAccuracy DesiredAccuracy { get; set; }

    public TimeSpan MinimumTime { get; set; } = TimeSpan.FromSeconds(1);
}
