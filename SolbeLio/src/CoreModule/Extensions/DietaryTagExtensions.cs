/*
 * Wraps each dietary tag in a design model lazily; the Select runs again every time the result is
 * enumerated.
 */
using System.Collections.Generic;
using System.Linq;
using ApiService.DTO.Dietary;
using SolbeLio.CoreModule.DesignModels;

namespace SolbeLio.CoreModule.Extensions;

public static class DietaryTagExtensions
{
    public static IEnumerable<DietaryTagDesignModel> ToDietaryTagDesignModels(this IEnumerable<DietaryTag> dietaryTags) => dietaryTags.Select(x => new DietaryTagDesignModel(x));
}
