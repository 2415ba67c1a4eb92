/*
 * Holds the app's current Theme as a read-write property.
 */
using NORRATEC.Mvvm.Interfaces.Enums;
using NORRATEC.Mvvm.Interfaces.NorratecEventArgs;

namespace NORRATEC.Mvvm.Interfaces
{
    public interface IThemeSettings
    {
        Theme AppTheme { get; set; }
    }
}
