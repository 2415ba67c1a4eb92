/*
 * The immutable result of a member check: whether the member exists, plus an optional partial
 * member id that may be null.
 */
namespace SolbeLio.CoreModule.Models;

public readonly struct MemberValidationResult
{
    public bool MemberExists { get; }
    
    public long? PartialMemberId { get; }

    public MemberValidationResult(bool memberExists, long? partialMemberId)
    {
        MemberExists = memberExists;
        PartialMemberId = partialMemberId;
    }

}
