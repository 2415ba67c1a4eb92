/*
 * Icon variants for a circular button, numbered from 1, so 0 matches no member.
 */
namespace SolbeLio.CoreModule.Enums;

public enum CircleIconButtonType
{
    Bin = 1,
    Add = 2,
    Fav = 3,
    Remove = 4,
    InvertedAdd = 5,
    Edit = 6
}
