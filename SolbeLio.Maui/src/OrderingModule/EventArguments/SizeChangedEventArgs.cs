/*
 * Event data that packs a reported width and height into one Size.
 */
namespace SolbeLio.Maui.OrderingModule.EventArguments;

public class SizeChangedEventArgs : EventArgs
{
    public Size Size { get; }

    public SizeChangedEventArgs(
        double width,
        double height)
    {
        Size = new(width, height);
    }
}
