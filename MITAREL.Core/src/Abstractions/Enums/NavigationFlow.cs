namespace MITAREL.Core.Abstractions.Enums;

/// <summary>
/// Whether a page was entered (pushed) or left (popped).
/// </summary>
public enum NavigationFlow
{
    Push,
    Pop
}
