/*
 * Light and dark content color styles, used for the status bar.
 */
namespace NORRATEC.Mvvm.Interfaces.Enums
{
    public enum ColorStyle
    {
        Light,
        Dark
    }
}
