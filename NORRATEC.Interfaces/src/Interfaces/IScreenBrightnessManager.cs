namespace NORRATEC.Interfaces;

/// <summary>
/// Holds the screen at full brightness while a page needs it (a card to scan) and gives the
/// brightness back afterwards.
/// </summary>
public interface IScreenBrightnessManager
{
    void EnableManagedFullBrightness();

    void DisableManagedBrightness();
}
