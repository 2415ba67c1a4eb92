namespace SolbeLio.CoreModule.Interfaces;

/// <summary>
/// A keyboard height of zero means the height is unknown, not that the keyboard is hidden; hiding
/// is reported only by OnKeyboardDisappear.
/// </summary>
public interface IKeyboardVisibility
{
    /// <summary>
    /// Executed when keyboard is opened
    /// </summary>
    /// <param name="keyboardHeight">Height of open keyboard or zero when operating system cannot return a valid value</param>
    void OnKeyboardAppear(double keyboardHeight);

    /// <summary>
    /// Executed when keyboard is hid
    /// </summary>
    void OnKeyboardDisappear();
}
