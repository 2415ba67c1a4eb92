/*
 * Struct linking a tag, with its name, to a venue number.
 */
namespace ApiService.DTO.Tags;

public struct VenueTagModel {
    public long Id { get; set; }
    public long TagId { get; set; }
    public int VenueNo { get; set; }
    public string TagName { get; set; }
}
