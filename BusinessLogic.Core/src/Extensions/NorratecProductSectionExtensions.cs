/*
 * Derives order and favourite adjustments from product sections and builds read-only copies of
 * sections. GetIngredientsRemovedAndSwapped compares each Default section's default ingredient
 * with its selected one to produce removals or swaps. The favourite-additions method collects the
 * ingredients chosen in Optional sections.
 */
using ApiService.DTO.FavoriteOrders;
using ApiService.DTO.OnlineOrder;
using BusinessLogic.Core.Enums;
using BusinessLogic.Core.Models.Product;
using System.Collections.Generic;
using System.Linq;
using MITAREL.Agnostics.Extensions;

namespace BusinessLogic.Core.Extensions
{
    public static class NorratecProductSectionExtensions
    {
        public static (IEnumerable<OnlineOrderItemIngredientRemoval>, IEnumerable<OnlineOrderItemIngredientSwap>) GetIngredientsRemovedAndSwapped(this IEnumerable<NorratecProductSection> sections)
        {
            var ingredientsRemoved = new List<OnlineOrderItemIngredientRemoval>();
            var ingredientsSwapped = new List<OnlineOrderItemIngredientSwap>();

            // Only Default sections can produce removals or swaps; Optional sections are handled
            // by GetIngredientsMemberFavouriteItemAdditionModels.
            var defaultSections = sections.Where(section => section.SectionType == NorratecProductSectionType.Default);

            foreach (var section in defaultSections)
            {
                NorratecProductIngredient defaultIngredient = null;
                NorratecProductIngredient drinkIngredient = null;

                // If several ingredients are flagged default or have a positive quantity, the last
                // one in list order wins for each variable.
                foreach (var ingredient in section.Ingredients)
                {
                    if (ingredient.IsDefault)
                    {
                        defaultIngredient = ingredient;
                    }

                    if (ingredient.Quantity > 0)
                    {
                        drinkIngredient = ingredient;
                    }
                }
                // With the default still selected, nothing is added. With nothing selected and the
                // default at quantity zero, a removal is added. With another ingredient selected,
                // a swap from the default to it is added. A section with no default ingredient
                // adds nothing.
                if (defaultIngredient != null && defaultIngredient != drinkIngredient)
                {
                    if (drinkIngredient == null && defaultIngredient.Quantity == 0)
                    {
                        ingredientsRemoved.Add(defaultIngredient.ToOnlineOrderItemIngredientRemoval());
                    }
                    else if (drinkIngredient != null)
                    {
                        ingredientsSwapped.Add(drinkIngredient.ToOnlineOrderItemIngredientSwap(defaultIngredient));
                    }
                }
            }

            return (ingredientsRemoved, ingredientsSwapped);
        }

        public static IReadOnlyList<NorratecProductSection> CopyAsReadonly(this IEnumerable<NorratecProductSection> sections)
        {
            return sections.Select(section => section.Copy()).ToReadOnlyList();
        }

        /// <summary>
        /// Ingredients with a quantity above zero across all Optional sections become favourite
        /// additions; ToList makes this eager, unlike the single-section version in the extras
        /// extensions.
        /// </summary>
        public static IEnumerable<MemberFavouriteItemAdditionModel> GetIngredientsMemberFavouriteItemAdditionModels(this IEnumerable<NorratecProductSection> sections)
        {

            return sections.Where(section => section.SectionType == NorratecProductSectionType.Optional).
                            SelectMany(section => section.Ingredients).
                            Where(ingredient => ingredient.Quantity > 0).
                            Select(ingredient => ingredient.ToMemberFavouriteItemAdditionModel()).ToList();
        }
    }
}
