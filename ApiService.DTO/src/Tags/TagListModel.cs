/*
 * All tags, split into ungrouped tags and named tag groups.
 */
using System.Collections.Generic;

namespace ApiService.DTO.Tags;

public class TagListModel {
    public IEnumerable<TagModel> UngroupedTags { get; set; }
    public IEnumerable<TagGroupModel> TagGroups { get; set; }
}
