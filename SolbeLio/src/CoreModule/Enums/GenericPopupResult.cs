/*
 * Outcome of a generic popup; Closed is 0, so it is the default value.
 */
namespace SolbeLio.CoreModule.Enums;

public enum GenericPopupResult
{
    Closed = 0,
    Accept = 1,
    Decline = 2,
    Details = 3
}
