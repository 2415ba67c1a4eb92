/*
 * Struct holding a tag's id and name.
 */
namespace ApiService.DTO.Tags;

public struct TagModel {
    public long Id { get; set; }
    public string Name { get; set; }
}
