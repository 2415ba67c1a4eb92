/*
 * Validation progress; NotValidated is 0, so an unset value means not yet validated.
 */
namespace SolbeLio.CoreModule.Enums;

public enum ValidationState
{
    NotValidated = 0,
    Validating = 1,
    Success = 2,
    Error = 3
}
