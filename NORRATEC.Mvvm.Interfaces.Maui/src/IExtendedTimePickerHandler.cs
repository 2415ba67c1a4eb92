namespace NORRATEC.Mvvm.Interfaces.Maui;

/// <summary>
/// A platform time picker handler that can open and close its picker dialog on request.
/// </summary>
public interface IExtendedTimePickerHandler
{
    void Open();

    void Close();
}
