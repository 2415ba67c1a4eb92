// Stand-in for Mopups: the screen edge a popup moves in from or out to.
namespace Mopups.Enums;

public enum MoveAnimationOptions
{
    Left,
    Right,
    Top,
    Bottom
}
