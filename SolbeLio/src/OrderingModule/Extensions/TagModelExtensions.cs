using ApiService.DTO.Dietary;
using ApiService.DTO.Tags;

namespace SolbeLio.OrderingModule.Extensions;

/// <summary>
/// Contains tag model extensions
/// </summary>
public static class TagModelExtensions
{
    /// <summary>
    /// To dietary tags
    /// </summary>
    /// <param name="tags">Tags</param>
    /// <returns>Dietary tags</returns>
    public static IEnumerable<DietaryTag> ToDietaryTags(this IEnumerable<TagModel> tags)
    {
        // Only id and name are copied across. The mapping is lazy and runs again each time the
        // result is enumerated.
        return tags
            .Select(tagModel => new DietaryTag
            {
                Id = tagModel.Id,
                Name = tagModel.Name
            });
    }
}
