namespace NORRATEC.Mvvm.Interfaces.Maui;

/// <summary>
/// An input that hands the focus on to the next control of a form (for example on the keyboard's
/// return key).
/// </summary>
public interface IChainedControl
{
    VisualElement NextControl { get; set; }

    void FocusNext();
}
