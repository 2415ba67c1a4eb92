namespace NORRATEC.Interfaces.Models;

/// <summary>
/// A distance on the map, readable in kilometres or miles.
/// </summary>
public readonly struct NorratecDistance
{
    private const double KilometersPerMile = 1.609344;

    private NorratecDistance(double kilometers)
    {
        Kilometers = kilometers;
    }

    public double Kilometers { get; }

    public double Miles => Kilometers / KilometersPerMile;

    public static NorratecDistance FromKilometers(double kilometers) => new(kilometers);
}
