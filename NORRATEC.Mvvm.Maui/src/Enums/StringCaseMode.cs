/*
 * Letter-case modes for strings: lower, upper or camel case.
 */
namespace NORRATEC.Mvvm.Maui.Enums;

public enum StringCaseMode
{
    Lower = 0,
    Upper,
    Camel
}
