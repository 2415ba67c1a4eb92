/*
 * Member sex; Female is 0 and the default.
 */
namespace ApiService.DTO.Enums
{
    public enum MemberSex
    {
        Female,
        Male,
        RatherNotAnswer
    }
}
