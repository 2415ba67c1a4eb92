// Stand-in for Microsoft.Maui.Controls.Maps: how the map is drawn.
namespace Microsoft.Maui.Controls.Maps;

public enum MapType
{
    Street,
    Satellite,
    Hybrid
}
