/*
 * Member login kinds; the values skip 2, so a cast from 2 yields no named member.
 */
namespace ApiService.DTO.Enums
{
    public enum MemberLoginType
    {
        MemberId = 0,
        MobilePhoneBasedLogin = 1,
        EmailBasedLogin = 3,
        MemberCardNumberBasedLogin = 4
    }
}
