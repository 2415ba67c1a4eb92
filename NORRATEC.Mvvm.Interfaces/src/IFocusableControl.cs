/*
 * Lets callers move input focus to a control.
 */
namespace NORRATEC.Mvvm.Interfaces
{
    public interface IFocusableControl
    {
        bool SetFocus();
    }
}
