/*
 * Kinds of haptic feedback: success, warning or error.
 */
namespace NORRATEC.Mvvm.Interfaces.Enums
{
    public enum HapticType
    {
        Success,
        Warning,
        Error
    }
}
