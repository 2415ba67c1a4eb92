// Stand-in for Microsoft.Maui.Controls.Maps: what a pin marks.
namespace Microsoft.Maui.Controls.Maps;

public enum PinType
{
    Generic,
    Place,
    SavedPin,
    SearchResult
}
