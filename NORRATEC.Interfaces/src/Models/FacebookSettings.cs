namespace NORRATEC.Interfaces.Models;

/// <summary>
/// The Facebook app the member signs in with.
/// </summary>
public sealed record FacebookSettings(int? AppId);
