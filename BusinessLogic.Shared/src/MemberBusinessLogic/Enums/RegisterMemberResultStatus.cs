/*
 * Outcome of registering a new member, including when the card number is already taken.
 */
namespace BusinessLogic.Shared.MemberBusinessLogic.Enums;

public enum RegisterMemberResultStatus
{
    Success,
    CardNumberTaken,
    GeneralError
}
