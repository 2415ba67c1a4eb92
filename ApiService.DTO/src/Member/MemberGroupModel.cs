/*
 * Names a member group, with its optional price level id and name.
 */
namespace ApiService.DTO.Member;

public class MemberGroupModel
{
    public int MemberGroupId { get; set; }
    public string? Name { get; set; }
    public int? PriceLevelId { get; set; }
    public string? PriceLevelName { get; set; }
}
