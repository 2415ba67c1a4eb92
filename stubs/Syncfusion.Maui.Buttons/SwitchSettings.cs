// Stand-in for Syncfusion.Maui.Buttons: the look of a switch's thumb and track.
namespace Syncfusion.Maui.Buttons;

/// <summary>
/// Sizes are in device-independent units. A style sets a whole settings object per visual state
/// ("On", "Off").
/// </summary>
public class SwitchSettings
{
    public Color? ThumbBackground { get; set; }

    public CornerRadius ThumbCornerRadius { get; set; }

    public double ThumbHeightRequest { get; set; }

    public double ThumbWidthRequest { get; set; }

    public Color? ThumbStroke { get; set; }

    public double ThumbStrokeThickness { get; set; }

    public Color? TrackBackground { get; set; }

    public double TrackHeightRequest { get; set; }

    public double TrackWidthRequest { get; set; }

    public Color? TrackStroke { get; set; }

    public double TrackStrokeThickness { get; set; }
}
