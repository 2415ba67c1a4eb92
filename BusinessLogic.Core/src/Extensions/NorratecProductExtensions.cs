/*
 * Turns a configured product (sections, extras, sizing options, quantities) into online-order item
 * DTOs and member-favourite models, and replays stored order or favourite ingredient changes back
 * onto a product. On the way out, Optional sections and extras supply additions, while Default
 * sections supply removals, swaps and modifications through GetChange. On the way in, the Fill
 * methods walk the same section types and call IncreaseIngredientQuantity and
 * DecreaseIngredientQuantity on the product. Both Fill paths apply additions first and
 * Default-section changes second. IsSameAsFavorite extracts the product's current changes and
 * compares them with a stored favourite, ignoring the order of entries.
 */
using ApiService.DTO.FavoriteCombos;
using ApiService.DTO.FavoriteOrders;
using ApiService.DTO.OnlineOrder;
using ApiService.DTO.Rewards;
using BusinessLogic.Core.Enums;
using BusinessLogic.Core.Models.Product;
using System.Collections.Generic;
using System.Linq;
using MITAREL.Agnostics.Abstractions.Extensions;
using MITAREL.Analytics.Abstractions.Models;

namespace BusinessLogic.Core.Extensions
{
    public static partial class NorratecProductExtensions
    {
        /// <summary>
        /// Deferred Select, so each enumeration of the result builds fresh models and recomputes
        /// every item's ingredient changes.
        /// </summary>
        public static IEnumerable<OnlineOrderItemModel> ToOnlineOrderItemModels(this IEnumerable<NorratecProduct> products) =>
            products.Select(
                product => product.ToOnlineOrderItemModel());

        /// <summary>
        /// Additions come from this file's own extras and Optional-section logic. Removals and
        /// swaps come from the Sections helper as one tuple, so both are computed in a single pass
        /// over the sections.
        /// </summary>
        public static OnlineOrderItemIngredientsChanges GetOnlineOrderItemIngredientsChanges(this NorratecProduct product)
        {
            var (removed, swapped) = product.Sections.GetIngredientsRemovedAndSwapped();
            return new OnlineOrderItemIngredientsChanges
            {
                IngredientsAdded = product.GetOnlineOrderItemIngredientAdditions(),
                IngredientsRemoved = removed,
                IngredientsSwapped = swapped
            };
        }

        /// <summary>
        /// Extras are read first and Optional sections second, so extra additions lead the returned
        /// list. Ingredients with Quantity 0 or below are left out. Extras may be null, but
        /// Sections is used without a null check.
        /// </summary>
        public static IEnumerable<OnlineOrderItemIngredientAddition> GetOnlineOrderItemIngredientAdditions(this NorratecProduct product)
        {
            var ingredientAdditions = new List<OnlineOrderItemIngredientAddition>();

            if (product.Extras != null)
            {
                ingredientAdditions.AddRange(
                    product.Extras.Ingredients
                        .Where(ingredient => ingredient.Quantity > 0)
                        .Select(extraIngredient => extraIngredient.ToOnlineOrderItemIngredientAddition()));
            }

            // Only Optional sections count as additions here. Changes in Default sections are
            // reported through the removed and swapped lists instead.
            var sectionIngredientAdditions = product.Sections
                .Where(section => section.SectionType == NorratecProductSectionType.Optional)
                .SelectMany(section => section.Ingredients.Where(ingredient => ingredient.Quantity > 0))
                .ToOnlineOrderItemIngredientAdditions();

            ingredientAdditions.AddRange(sectionIngredientAdditions);

            return ingredientAdditions;
        }

        /// <summary>
        /// Builds the favourite-shaped change set. Each Default section yields one
        /// FavoriteItemChange, and whichever of its Removal, Swap or Modification is non-null lands
        /// in the matching list. Additions join the Sections and Extras helpers, with an empty list
        /// standing in when Extras is null.
        /// </summary>
        public static IngredientsMemberFavoriteItemChanges GetIngredientsMemberFavoriteItemChanges(this NorratecProduct product)
        {
            // ToList makes GetChange run once per section. The three queries below are deferred
            // and would otherwise call it again every time they are enumerated.
            var ingredientChanges =
                product.Sections
                    .Where(section => section.SectionType == NorratecProductSectionType.Default)
                    .Select(GetChange)
                    .ToList();

            // The removal, swap and modification sequences stay lazy over the materialised list
            // and are filtered only when the consumer enumerates them.
            var removals = ingredientChanges
                .Select(change => change.Removal)
                .Where(change => change != null);

            var swaps = ingredientChanges
                .Select(change => change.Swap)
                .Where(change => change != null);

            var modifications = ingredientChanges
                .Select(change => change.Modification)
                .Where(change => change != null);

            return new IngredientsMemberFavoriteItemChanges(
                removals,
                swaps,
                modifications,
                product.Sections.GetIngredientsMemberFavouriteItemAdditionModels().Concat(
                    product.Extras?.GetIngredientsMemberFavouriteItemAdditionModels() ?? new List<MemberFavouriteItemAdditionModel>().AsReadOnly()));
        }

        /// <summary>
        /// True only when all four categories match. The &amp;&amp; chain stops at the first
        /// mismatch, so later categories are not compared once one differs.
        /// </summary>
        public static bool IsSameAsFavorite(this NorratecProduct product, NorratecFavoriteProduct favoriteProduct)
        {
            var changes = product.GetIngredientsMemberFavoriteItemChanges();
            return
                DoAdditionsMatch(favoriteProduct.Additions, changes.IngredientsAdded) &&
                DoRemovalsMatch(favoriteProduct.Removals, changes.IngredientsRemoved) &&
                DoSwapsMatch(favoriteProduct.Swaps, changes.IngredientsSwapped) &&
                DoModificationsMatch(favoriteProduct.Modifications, changes.IngredientsModified);
        }

        /// <summary>
        /// Matches on ProductId rather than PLU. When no sizing option matches, the current
        /// selection is left untouched.
        /// </summary>
        public static void SelectOnlineOrderSizingOption(
            this NorratecProduct productToAdjust,
            OnlineOrderItemModel onlineOrderItem)
        {
            var sizingOption = productToAdjust.SizingOptions.FirstOrDefault(
                sizingOption => sizingOption.ProductId == onlineOrderItem.ProductId);
            if (sizingOption is not null)
            {
                productToAdjust.SelectSizingOption(sizingOption);
            }
        }

        /// <summary>
        /// Copies by round-trip: it extracts the source's online-order changes and applies them to
        /// the target. The target's quantities are not reset here, so the changes land on top of
        /// its current state.
        /// </summary>
        public static void CopyProductConfiguration(this NorratecProduct productToAdjust, NorratecProduct productToCopy)
        {
            if (productToAdjust.Plu != productToCopy.Plu)
            {
                // Both products must share a PLU, since the changes are matched to ingredients by
                // PLU.
                throw new System.ArgumentException("Both products must have the same PLU.");
            }

            var sourceIngredientChanges = productToCopy.GetOnlineOrderItemIngredientsChanges();

            productToAdjust.FillOnlineOrderIngredientChanges(sourceIngredientChanges);
        }

        /// <summary>
        /// When Sections is null or empty, or the changes object reports null-or-empty, nothing is
        /// applied, not even extra additions.
        /// </summary>
        public static void FillOnlineOrderIngredientChanges(this NorratecProduct productToAdjust, OnlineOrderItemIngredientsChanges ingredientChanges)
        {
            if (productToAdjust.Sections.IsNullOrEmpty() || ingredientChanges.IsNullOrEmpty())
            {
                return;
            }

            // Additions come before Default-section removals and swaps, matching the order used
            // when filling from a favourite.
            productToAdjust.FillOnlineOrderAdditions(ingredientChanges);

            productToAdjust.FillOnlineOrderIngredients(ingredientChanges);
        }

        public static void TrySetFavouriteProducts(
            this IEnumerable<NorratecProduct> products,
            IEnumerable<NorratecFavoriteProduct> favouriteProducts)
        {
            // Materialised once because the list is both counted and handed to every product.
            // Passing the lazy sequence on would re-evaluate it for each product.
            var favouriteProductsEnumerableList = favouriteProducts.ToList();
            if (favouriteProductsEnumerableList.Count == 0)
            {
                // To clean the favourite in case it was the last one favourite we make sure to null it on each item
                foreach (var product in products)
                {
                    product.FavoriteProduct = null;
                }

                return;
            }

            // Each product looks up its own favourite in the shared list. With a non-empty list,
            // products are not cleared here first.
            foreach (var product in products)
            {
                product.TrySetFavouriteProduct(favouriteProductsEnumerableList);
            }
        }

        /// <summary>
        /// The favourite reference is stored first. Then the size is selected, then Optional and
        /// extra additions are applied, then Default-section removals, swaps and modifications, in
        /// that order.
        /// </summary>
        public static void FillFavouriteProductConfiguration(this NorratecProduct productToAdjust, NorratecFavoriteProduct favouriteProductLookup)
        {
            productToAdjust.FavoriteProduct = favouriteProductLookup;
            // Unlike SelectOnlineOrderSizingOption, this matches the favourite's Plu against each
            // sizing option's Plu.
            productToAdjust.SelectFavouriteProductSize(favouriteProductLookup);
            productToAdjust.FillFavouriteProductAdditions(favouriteProductLookup);
            productToAdjust.FillFavouriteProductIngredients(favouriteProductLookup);
        }

        /// <summary>
        /// The Plu comes from the selected sizing option when there is one, otherwise from the
        /// product. Value is always product.Price, whatever the sizing option's price.
        /// </summary>
        public static MemberFavouriteItemModel ToMemberFavouriteItemModel(this NorratecProduct product, long memberId)
        {
            var changes = product.GetIngredientsMemberFavoriteItemChanges();

            return new MemberFavouriteItemModel
            {
                Plu = product.SelectedSizingOption?.Plu ?? product.Plu,
                Value = product.Price,
                MemberId = memberId,
                MemberFavouriteItemSwaps = changes.IngredientsSwapped,
                MemberFavouriteItemAdditions = changes.IngredientsAdded,
                MemberFavouriteItemModifications = changes.IngredientsModified,
                MemberFavouriteItemRemovals = changes.IngredientsRemoved
            };
        }

        /// <summary>
        /// Passes values positionally to the analytics item constructor, with an empty string as
        /// the last argument.
        /// </summary>
        public static MitarelAnalyticsEventItemModel ToMitarelAnalyticsEventItemModel(this NorratecProduct product, int locationNo) =>
            new (
                product.Id,
                product.Name,
                product.TotalPrice,
                product.Quantity,
                locationNo,
                string.Empty);

        /// <summary>
        /// Compares (PLU, quantity) pairs with order ignored by sorting both sides on PLU. For
        /// example, [(B,1),(A,2)] and [(A,2),(B,1)] both sort to A then B and match. Qty is cast to
        /// int? so the tuple types line up with the reference's nullable Quantity. OrderBy is
        /// stable, so entries that share a PLU must appear in the same relative order on both
        /// sides.
        /// </summary>
        private static bool DoAdditionsMatch(IEnumerable<NorratecFavoriteProductModification> reference, IEnumerable<MemberFavouriteItemAdditionModel> toCheck)
        {
            var sortedReference = reference.Select(removal => (removal.Plu, removal.Quantity)).OrderBy(removal => removal.Plu);
            var sortedToCheck = toCheck.Select(removal => (removal.IngredientPlu, (int?)removal.Qty)).OrderBy(removal => removal.IngredientPlu);
            return sortedReference.SequenceEqual(sortedToCheck);
        }

        /// <summary>
        /// Removals are compared by PLU alone, so quantities play no part. Lists of different
        /// lengths never match.
        /// </summary>
        private static bool DoRemovalsMatch(IEnumerable<NorratecFavoriteProductModification> reference, IEnumerable<MemberFavouriteItemRemovalModel> toCheck)
        {
            var sortedReference = reference.Select(removal => removal.Plu).OrderBy(plu => plu);
            var sortedToCheck = toCheck.Select(removal => removal.IngredientPlu).OrderBy(plu => plu);
            return sortedReference.SequenceEqual(sortedToCheck);
        }

        /// <summary>
        /// Swaps are sorted by OldPlu and compared as (old, new) pairs. A different replacement for
        /// the same old PLU is a mismatch.
        /// </summary>
        private static bool DoSwapsMatch(IEnumerable<NorratecFavoriteProductSwap> reference, IEnumerable<MemberFavouriteItemSwapModel> toCheck)
        {
            var sortedReference = reference.Select(swap => (swap.OldPlu, swap.NewPlu)).OrderBy(swap => swap.OldPlu);
            var sortedToCheck = toCheck.Select(swap => (swap.OldPlu, swap.NewPlu)).OrderBy(swap => swap.OldPlu);
            return sortedReference.SequenceEqual(sortedToCheck);
        }

        /// <summary>
        /// Same shape as the additions check: (PLU, quantity) pairs sorted by PLU, with Qty cast to
        /// int? to match the reference type.
        /// </summary>
        private static bool DoModificationsMatch(IEnumerable<NorratecFavoriteProductModification> reference, IEnumerable<MemberFavouriteItemModificationModel> toCheck)
        {
            var sortedReference = reference.Select(removal => (removal.Plu, removal.Quantity)).OrderBy(removal => removal.Plu);
            var sortedToCheck = toCheck.Select(removal => (removal.IngredientPlu, (int?)removal.Qty)).OrderBy(removal => removal.IngredientPlu);
            return sortedReference.SequenceEqual(sortedToCheck);
        }

        /// <summary>
        /// Maps one Default section to at most one change. With no default but a selected
        /// ingredient, the result is a modification. When the default is the first selected one (or
        /// both are null), the result is Empty, even if its quantity rose to 2. With nothing
        /// selected and the default at quantity 0, the result is a removal. Otherwise it is a swap
        /// from the default to the selected ingredient.
        /// </summary>
        private static FavoriteItemChange GetChange(NorratecProductSection section)
        {
            var defaultIngredient = section.Ingredients.FirstOrDefault(ingredient => ingredient.IsDefault);
            // Only the first ingredient with a positive quantity counts, so any further selected
            // ingredients in the same section are ignored.
            var selectedIngredient = section.Ingredients.FirstOrDefault(ingredient => ingredient.Quantity > 0);

            if (defaultIngredient is null && selectedIngredient is not null)
            {
                return selectedIngredient.ToMemberFavouriteItemModificationModel();
            }

            if (defaultIngredient == selectedIngredient)
            {
                return FavoriteItemChange.Empty;
            }

            if (selectedIngredient is null && defaultIngredient.Quantity == 0)
            {
                return defaultIngredient.ToMemberFavouriteItemRemovalModel();
            }

            // Reached only when nothing is selected and the default quantity is not 0, which means
            // it is negative.
            if (selectedIngredient is null)
            {
                return FavoriteItemChange.Empty;
            }

            return selectedIngredient.ToMemberFavouriteItemSwapModel(defaultIngredient);
        }

        /// <summary>
        /// The PLU and unit price prefer the selected sizing option. Value is that unit price times
        /// Quantity, for example 4.50 × 2 = 9.00. The display name falls back to the sizing
        /// option's name, then to an empty string. A set ItemDiscountReward becomes a single
        /// redemption carrying its Id; otherwise the list is an empty array.
        /// </summary>
        private static OnlineOrderItemModel ToOnlineOrderItemModel(this NorratecProduct product) =>
            new ()
            {
                ProductId = product.Id,
                PLU = product.SelectedSizingOption?.Plu ?? product.Plu,
                UnitPrice = product.SelectedSizingOption?.Price ?? product.Price,
                Value = (product.SelectedSizingOption?.Price ?? product.Price) * product.Quantity,
                SpecialInstructions = product.SpecialInstructions,
                DisplayName = !string.IsNullOrEmpty(product.Name) ? product.Name : product.SelectedSizingOption?.Name ?? string.Empty,
                Quantity = product.Quantity,
                IngredientsChanges = product.GetOnlineOrderItemIngredientsChanges(),
                BrandId = product.BrandId,
                UpsellMenuFlowId = product.UpsellMenuFlowId,
                UpsellPrice = product.UpsellPrice,
                RewardRedemptions = product.ItemDiscountReward is not null ? new List<RewardRedemptionModel>
                {
                    new RewardRedemptionModel
                    {
                        Arguments = new RewardRedemptionArgumentsModel
                        {
                            RewardId = product.ItemDiscountReward.Id
                        }
                    }
                }.AsReadOnly() : System.Array.Empty<RewardRedemptionModel>()
            };

        /// <summary>
        /// Joins Optional-section ingredients to favourite additions by PLU. An addition whose PLU
        /// appears twice in Additions raises the ingredient twice. Additions with a null or
        /// non-positive Quantity are skipped, because the lifted comparison is false for null.
        /// ToList collects every pair before any quantity changes.
        /// </summary>
        private static void FillFavouriteProductAdditions(this NorratecProduct productToAdjust, NorratecFavoriteProduct favouriteProductLookup)
        {
            productToAdjust.Sections
                .Where(section => section.SectionType == NorratecProductSectionType.Optional)
                .SelectMany(
                    section => section.Ingredients
                        .Join(
                            favouriteProductLookup.Additions,
                            ingredient => ingredient.Plu,
                            addition => addition.Plu,
                            (ingredient, addition) => new { section, ingredient, addition })
                        .Where(modification => modification.addition?.Quantity > 0))
                .ToList()
                .ForEach(modification =>
                {
                    // Quantity.Value cannot be null here, because the filter above kept only
                    // quantities above 0.
                    productToAdjust.IncreaseIngredientQuantity(modification.section, modification.ingredient, modification.addition.Quantity.Value);
                });

            // Extra ingredients take only the first addition with their PLU. A PLU present in both
            // an Optional section and the extras raises both.
            var extraIngredients = productToAdjust.Extras?.Ingredients;
            if (extraIngredients is null)
            {
                return;
            }

            extraIngredients
                .Select(ingredient => new
                {
                    ingredient,
                    addition = favouriteProductLookup.Additions.FirstOrDefault(productModification => productModification.Plu == ingredient.Plu)
                })
                .Where(modification => modification.addition?.Quantity > 0)
                .ToList()
                .ForEach(modification =>
                {
                    productToAdjust.IncreaseExtraIngredientQuantity(modification.ingredient, modification.addition.Quantity.Value);
                });
        }

        /// <summary>
        /// Leaves the current size in place when no sizing option has the favourite's PLU.
        /// </summary>
        private static void SelectFavouriteProductSize(this NorratecProduct productToAdjust, NorratecFavoriteProduct favouriteProductLookup)
        {
            var sizingOption = productToAdjust.SizingOptions.FirstOrDefault(
                sizingOption => sizingOption.Plu == favouriteProductLookup.Plu);
            if (sizingOption is not null)
            {
                productToAdjust.SelectSizingOption(sizingOption);
            }
        }

        /// <summary>
        /// For each Default-section ingredient, checks run in this order. A removal, or being the
        /// old side of a swap, decreases it. Being the new side of a swap increases it by 1.
        /// Otherwise a modification with a quantity raises it by the difference from the current
        /// quantity: target 3 with current 1 adds 2, and target 1 with current 4 passes -3.
        /// </summary>
        private static void FillFavouriteProductIngredients(this NorratecProduct productToAdjust, NorratecFavoriteProduct favouriteProductLookup)
        {
            productToAdjust.Sections
                .Where(section => section.SectionType == NorratecProductSectionType.Default)
                .SelectMany(section => section.Ingredients, (section, ingredient) => new { section, ingredient })
                .ToList()
                .ForEach(sectionIngredient =>
                {
                    var removal = favouriteProductLookup.Removals.FirstOrDefault(productModification => productModification.Plu == sectionIngredient.ingredient.Plu);
                    var swapOld = favouriteProductLookup.Swaps.FirstOrDefault(productSwap => productSwap.OldPlu == sectionIngredient.ingredient.Plu);
                    var swapNew = favouriteProductLookup.Swaps.FirstOrDefault(productSwap => productSwap.NewPlu == sectionIngredient.ingredient.Plu);
                    var modification = favouriteProductLookup.Modifications.FirstOrDefault(productModification => productModification.Plu == sectionIngredient.ingredient.Plu);
                    if (removal is not null || swapOld is not null)
                    {
                        productToAdjust.DecreaseIngredientQuantity(sectionIngredient.section, sectionIngredient.ingredient);
                        return;
                    }

                    if (swapNew is not null)
                    {
                        productToAdjust.IncreaseIngredientQuantity(sectionIngredient.section, sectionIngredient.ingredient, 1);
                        return;
                    }

                    if (modification is not null && modification.Quantity.HasValue)
                    {
                        productToAdjust.IncreaseIngredientQuantity(sectionIngredient.section, sectionIngredient.ingredient, modification.Quantity.Value - sectionIngredient.ingredient.Quantity);
                    }
                });
        }

        /// <summary>
        /// Same order as the favourite version but without modifications, because the online-order
        /// change set carries only additions, removals and swaps. Quantity changes to default
        /// ingredients are therefore not replayed.
        /// </summary>
        private static void FillOnlineOrderIngredients(this NorratecProduct productToAdjust, OnlineOrderItemIngredientsChanges ingredientsChanges)
        {
            productToAdjust.Sections
                .Where(productSection => productSection.SectionType == NorratecProductSectionType.Default)
                .SelectMany(section => section.Ingredients, (section, ingredient) => new { section, ingredient })
                .ToList()
                .ForEach(sectionIngredient =>
                {
                    var removal = ingredientsChanges.IngredientsRemoved.FirstOrDefault(ingredientRemoval => ingredientRemoval.IngredientPlu == sectionIngredient.ingredient.Plu);
                    var swapOld = ingredientsChanges.IngredientsSwapped.FirstOrDefault(ingredientSwap => ingredientSwap.OldIngredientPlu == sectionIngredient.ingredient.Plu);
                    var swapNew = ingredientsChanges.IngredientsSwapped.FirstOrDefault(ingredientSwap => ingredientSwap.NewIngredientPlu == sectionIngredient.ingredient.Plu);
                    if (removal is not null || swapOld is not null)
                    {
                        productToAdjust.DecreaseIngredientQuantity(sectionIngredient.section, sectionIngredient.ingredient);
                        return;
                    }

                    if (swapNew is not null)
                    {
                        productToAdjust.IncreaseIngredientQuantity(sectionIngredient.section, sectionIngredient.ingredient, 1);
                    }
                });
        }

        /// <summary>
        /// Addition Qty is a decimal and is cast to int, which truncates toward zero. A Qty of 2.7
        /// adds 2, and 0.5 passes the filter but adds 0. As with favourites, duplicate PLUs in
        /// IngredientsAdded raise a section ingredient once per duplicate.
        /// </summary>
        private static void FillOnlineOrderAdditions(this NorratecProduct productToAdjust, OnlineOrderItemIngredientsChanges ingredientsChanges)
        {
            productToAdjust.Sections
                .Where(section => section.SectionType == NorratecProductSectionType.Optional)
                .SelectMany(
                    section => section.Ingredients
                        .Join(
                            ingredientsChanges.IngredientsAdded,
                            ingredient => ingredient.Plu,
                            addition => addition.IngredientPlu,
                            (ingredient, addition) => new { section, ingredient, addition })
                        .Where(modification => modification.addition is not null && modification.addition.Qty > decimal.Zero))
                .ToList()
                .ForEach(modification =>
                {
                    productToAdjust.IncreaseIngredientQuantity(modification.section, modification.ingredient, (int)modification.addition.Qty);
                });

            // Extras use only the first addition with a matching PLU, so duplicate PLUs do not
            // stack here.
            var extraIngredients = productToAdjust.Extras?.Ingredients;
            if (extraIngredients is null)
            {
                return;
            }

            extraIngredients
                .Select(ingredient => new
                {
                    ingredient,
                    addition = ingredientsChanges.IngredientsAdded.FirstOrDefault(productModification => productModification.IngredientPlu == ingredient.Plu)
                })
                .Where(modification => modification.addition is not null && modification.addition.Qty > decimal.Zero)
                .ToList()
                .ForEach(modification =>
                {
                    productToAdjust.IncreaseExtraIngredientQuantity(modification.ingredient, (int)modification.addition.Qty);
                });
        }
    }
}
