namespace MITAREL.Core.Abstractions.Enums;

/// <summary>
/// How a page took part in navigation: pushed on top, popped off, or reached as the destination
/// of a shell navigation.
/// </summary>
public enum NavigationFlow
{
    Push,
    Pop,
    Destination,
}
