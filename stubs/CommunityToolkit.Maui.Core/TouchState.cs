// Stand-in for CommunityToolkit.Maui.Core: the visual touch state a touch behavior reports.
namespace CommunityToolkit.Maui.Core;

/// <summary>
/// Whether the touched element is shown at rest or pressed.
/// </summary>
public enum TouchState
{
    Default,
    Pressed
}
