namespace NORRATEC.Mvvm.Maui.NorratecEventArgs;

/// <summary>
/// The keyboard's delete (backspace) key was pressed in an input.
/// </summary>
public class DeleteBackwardPressedEventArgs : EventArgs
{
}
