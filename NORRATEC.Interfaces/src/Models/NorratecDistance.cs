namespace NORRATEC.Interfaces.Models;

/// <summary>
/// A distance, read in kilometres or miles.
/// </summary>
public readonly struct NorratecDistance
{
    private const double KilometersPerMile = 1.609344d;

    private NorratecDistance(double kilometers)
    {
        Kilometers = kilometers;
    }

    public double Kilometers { get; }

    public double Miles => Kilometers / KilometersPerMile;

    public static NorratecDistance FromKilometers(double kilometers) => new(kilometers);
}
