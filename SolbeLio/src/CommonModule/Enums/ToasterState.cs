/*
 * Toaster outcome kinds; with implicit numbering Success is 0, Warning 1, Error 2.
 */
namespace SolbeLio.CommonModule.Enums;

public enum ToasterState
{
    Success,
    Warning,
    Error
}
