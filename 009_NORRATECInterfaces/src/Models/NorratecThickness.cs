namespace NORRATEC.Interfaces.Models;

/// <summary>
/// Sizes of the four edges of a rectangle, in device-independent units.
/// </summary>
public readonly struct NorratecThickness
{
    public NorratecThickness(double left, double top, double right, double bottom)
    {
        Left = left;
        Top = top;
        Right = right;
        Bottom = bottom;
    }

    public double Left { get; }

    public double Top { get; }

    public double Right { get; }

    public double Bottom { get; }
}
