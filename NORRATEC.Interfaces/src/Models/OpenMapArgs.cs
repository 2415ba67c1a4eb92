namespace NORRATEC.Interfaces.Models;

/// <summary>
/// A place to show in the maps app: its address and its position.
/// </summary>
public class OpenMapArgs
{
    public string Address { get; set; }

    public NorratecPosition Position { get; set; }
}
