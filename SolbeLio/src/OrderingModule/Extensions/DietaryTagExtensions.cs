/*
 * Builds a short label for a dietary tag. It uses the tag's customer-facing icon text when that is
 * set, otherwise an abbreviation of the name, and an empty string when both are empty.
 */
using System.Text;
using ApiService.DTO.Dietary;

namespace SolbeLio.OrderingModule.Extensions;

public static class DietaryTagExtensions
{
    public static string GetDisplayName(this DietaryTag dietaryTag)
    {
        static string ShortenName(string name)
        {
            var builder = new StringBuilder();

            builder.Append(name[0]);

            var hyphenIndex = name.IndexOf('-', StringComparison.Ordinal);

            var spaceIndex = name.IndexOf(' ', StringComparison.Ordinal);

            // A hyphen wins over a space, so "Gluten-Free" gives "GF", "Dairy Free" gives "DF" and
            // "Vegan" gives "V". A separator at index 0 or at the end adds nothing, and name[0] is
            // safe only because the caller rules out an empty name.
            if (hyphenIndex > 0 && hyphenIndex + 1 < name.Length)
            {
                builder.Append(name[hyphenIndex + 1]);
            }
            else if (spaceIndex > 0 && spaceIndex + 1 < name.Length)
            {
                builder.Append(name[spaceIndex + 1]);
            }

            return builder.ToString();
        }

        if (!string.IsNullOrEmpty(dietaryTag.CustomerFriendlyIconText))
        {
            return dietaryTag.CustomerFriendlyIconText;
        }

        if (string.IsNullOrEmpty(dietaryTag.Name))
        {
            return string.Empty;
        }

        return ShortenName(dietaryTag.Name);
    }
}
