/*
 * Outcome of a member registration: a status value plus an optional member model, which stays null
 * unless the caller passes one.
 */
using ApiService.DTO.Member;
using BusinessLogic.Shared.MemberBusinessLogic.Enums;

namespace BusinessLogic.Shared.MemberBusinessLogic.ServiceResults;

public class RegisterMemberResult
{
    public RegisterMemberResultStatus Result { get; }
    public MemberModel? Model { get; }

    public RegisterMemberResult(RegisterMemberResultStatus result, MemberModel? model = null)
    {
        Result = result;
        Model = model;
    }
}
