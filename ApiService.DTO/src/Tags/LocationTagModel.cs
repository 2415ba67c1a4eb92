/*
 * Struct linking a tag, with its name, to a location number.
 */
namespace ApiService.DTO.Tags;

public struct LocationTagModel {
    public long Id { get; set; }
    public long TagId { get; set; }
    public int LocationNo { get; set; }
    public string TagName { get; set; }
}
