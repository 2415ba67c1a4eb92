/*
 * The kinds of return key a keyboard can show, with Default as zero.
 */
namespace NORRATEC.Mvvm.Maui.Enums;

public enum KeyboardReturnButtonType
{
    Default = 0,
    Go,
    Next,
    Done,
    Send
}
