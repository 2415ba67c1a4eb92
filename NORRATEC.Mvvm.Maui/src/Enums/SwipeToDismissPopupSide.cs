/*
 * The screen edge a popup enters from and is swiped back off; FromBottom is zero.
 */
namespace NORRATEC.Mvvm.Maui.Enums;

public enum SwipeToDismissPopupSide
{
    FromBottom = 0,
    FromTop,
    FromLeft,
    FromRight
}
