namespace NORRATEC.Interfaces.Models;

/// <summary>
/// Sizes of the four sides of a frame (e.g. the screen's safe area insets), in device-independent
/// units.
/// </summary>
public class NorratecThickness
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
