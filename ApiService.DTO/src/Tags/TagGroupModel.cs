/*
 * A named group of tags, held as a struct with its tag list.
 */
using System.Collections.Generic;

namespace ApiService.DTO.Tags;

public struct TagGroupModel {
    public long Id { get; set; }
    public string Name { get; set; }
    public IEnumerable<TagModel> Tags { get; set; }
}
