/*
 * Maps tag models to dietary tags by copying Id and Name; a null input yields an empty sequence,
 * never null.
 */
using System.Collections.Generic;
using System.Linq;
using ApiService.DTO.Dietary;
using ApiService.DTO.Tags;

namespace BusinessLogic.Core.Extensions
{
    public static class TagModelExtensions
    {
        public static IEnumerable<DietaryTag> ToDietaryTags(this IEnumerable<TagModel> tags)
        {
            return tags?.Select(tagModel => new DietaryTag {Id = tagModel.Id, Name = tagModel.Name}) ??
                   Enumerable.Empty<DietaryTag>();
        }
    }
}
