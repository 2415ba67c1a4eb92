/*
 * App theme values, held by IThemeSettings and ThemeChangedEventArgs.
 */
namespace NORRATEC.Mvvm.Interfaces.Enums
{
    public enum Theme
    {
        Light,
        Dark
    }
}
