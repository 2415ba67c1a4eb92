// Stand-in for CommunityToolkit.Maui.Core: the progress of one touch gesture.
namespace CommunityToolkit.Maui.Core;

/// <summary>
/// A touch starts, then either completes (a tap) or is canceled.
/// </summary>
public enum TouchStatus
{
    Started,
    Completed,
    Canceled
}
