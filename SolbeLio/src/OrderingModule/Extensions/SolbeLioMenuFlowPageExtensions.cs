/*
 * Keeps a menu flow page's catalog (Products) and its picks (SelectedProducts) in step as products
 * are added, counted up or down and removed, and flattens every page's picks into favourite combo
 * items. Customizable products change both the passed instance and the catalog entry with the same
 * Id, one unit at a time. Other products change only the passed object, except removal, which
 * zeroes the catalog entry. A decrease from quantity 1 and a radio-button replacement both go
 * through RemoveProduct.
 */
using System.Collections.Generic;
using System.Linq;
using ApiService.DTO.Enums;
using ApiService.DTO.FavoriteCombos;
using BusinessLogic.Core.Extensions;
using SolbeLio.OrderingModule.Models.MenuFlow;

namespace SolbeLio.OrderingModule.Extensions;

public static class SolbeLioMenuFlowPageExtensions
{
    /// <summary>
    /// True only when the page still accepts more products and the product itself allows one more
    /// unit.
    /// </summary>
    public static bool CanIncreaseProductQuantity(this SolbeLioMenuFlowPageModel pageModel, SolbeLioMenuFlowProduct product)
    {
        return pageModel.CanAddMoreProducts
               && product.CanIncreaseQuantity(1);
    }

    /// <summary>
    /// A pick can be swapped only on single-choice pages that already hold exactly one selection.
    /// </summary>
    public static bool CanChangeProduct(this SolbeLioMenuFlowPageModel pageModel)
    {
        return pageModel.PageMaxQuantity == 1
               && pageModel.SelectedProducts.Count == 1;
    }

    public static void AddProduct(this SolbeLioMenuFlowPageModel pageModel, SolbeLioMenuFlowProduct product, int additionalQuantity = 1)
    {
        // Radio button pages hold one pick at a time, so any current selection is
        // removed before the new one is added.
        switch (pageModel.DisplayStyle)
        {
            case DisplayGroupDisplayStyle.RadioButtonsList:
                if (pageModel.SelectedProducts.Any())
                {
                    pageModel.RemoveProduct(pageModel.SelectedProducts.First());
                }

                break;
        }

        // A product found in Products is the catalog entry itself, so one increase covers catalog
        // and selection, and a repeat pick is not added to SelectedProducts twice.
        if (pageModel.Products.Contains(product))
        {
            product.IncreaseQuantity(additionalQuantity); //Needed for sides whose quantity is modified from the popup

            if (!pageModel.SelectedProducts.Contains(product))
            {
                pageModel.SelectedProducts.Add(product);
            }
        }
        else
        {
            // Otherwise the product is a separate instance: the catalog entry with the same Id and
            // the instance both rise by additionalQuantity (adding 2 raises each by 2), and the
            // instance becomes its own selection. First throws if no catalog entry has that Id.
            pageModel.Products.First(pageModelProduct => pageModelProduct.Id == product.Id)
                .IncreaseQuantity(additionalQuantity);

            product.IncreaseQuantity(additionalQuantity); //Needed for sides whose quantity is modified from the popup
            pageModel.SelectedProducts.Add(product);
        }
    }

    public static void IncreaseProductQuantity(this SolbeLioMenuFlowPageModel pageModel, SolbeLioMenuFlowProduct product)
    {
        if (product.CanCustomize)
        {
            IncreaseCustomizableProductQuantity(pageModel, product);
        }
        else
        {
            product.IncreaseQuantity(1);
        }
    }

    public static void DecreaseProductQuantity(this SolbeLioMenuFlowPageModel pageModel, SolbeLioMenuFlowProduct product)
    {
        // At quantity 1 a decrease removes the product, so it also leaves SelectedProducts instead
        // of staying at zero.
        if (product.Quantity == 1)
        {
            pageModel.RemoveProduct(product);

            return;
        }

        if (product.CanCustomize)
        {
            DecreaseCustomizableProductQuantity(pageModel, product);
        }
        else
        {
            product.DecreaseQuantity(1);
        }
    }

    public static void RemoveProduct(this SolbeLioMenuFlowPageModel pageModel, SolbeLioMenuFlowProduct product)
    {
        if (product.CanCustomize)
        {
            RemoveCustomizableProduct(pageModel, product);

            return;
        }

        // Zeroes the catalog entry whatever its quantity was; First throws when no entry has this
        // Id.
        pageModel.Products.First(x => x.Id == product.Id).Quantity = 0;
        pageModel.SelectedProducts.Remove(product);
    }

    /// <summary>
    /// Gives one combo item per selected product across all pages, with its page Id, PLU and
    /// quantity. Ingredient removals, swaps, modifications and additions are copied only for
    /// customizable products that carry ingredient data, and pages with no picks add nothing.
    /// </summary>
    public static IEnumerable<MemberFavouriteComboItemModel> GetMemberFavouritesComboItems(this IEnumerable<SolbeLioMenuFlowPageModel> pages) => pages
        .Select(page => (page.PageId, page.SelectedProducts))
        .SelectMany(x => x.SelectedProducts
            .Select(product =>
            {
                MemberFavouriteComboItemModel comboItem = new()
                {
                    MenuFlowPageId = x.PageId,
                    Plu = product.Plu,
                    Qty = product.Quantity
                };

                if (product.CanCustomize && product.ProductWithIngredients is not null)
                {
                    var changes = product.ProductWithIngredients.GetIngredientsMemberFavoriteItemChanges();
                    comboItem.MemberFavouriteComboItemRemovals = changes.IngredientsRemoved;
                    comboItem.MemberFavouriteComboItemSwaps = changes.IngredientsSwapped;
                    comboItem.MemberFavouriteComboItemModifications = changes.IngredientsModified;
                    comboItem.MemberFavouriteComboItemAdditions = changes.IngredientsAdded;
                }

                return comboItem;
            })
            .ToList())
        .ToList();

    private static void IncreaseCustomizableProductQuantity(SolbeLioMenuFlowPageModel pageModel, SolbeLioMenuFlowProduct product)
    {
        // Both the catalog entry and the selected instance go up by one.
        var products = pageModel.Products.First(x => x.Id == product.Id);
        products.IncreaseQuantity(1);
        product.IncreaseQuantity(1);
    }

    private static void DecreaseCustomizableProductQuantity(SolbeLioMenuFlowPageModel pageModel, SolbeLioMenuFlowProduct product)
    {
        if (product.Quantity == 1)
        {
            RemoveCustomizableProduct(pageModel, product);

            return;
        }

        var products = pageModel.Products.First(x => x.Id == product.Id);
        products.DecreaseQuantity(1);
        product.DecreaseQuantity(1);
    }

    private static void RemoveCustomizableProduct(SolbeLioMenuFlowPageModel pageModel, SolbeLioMenuFlowProduct product)
    {
        var products = pageModel.Products.First(x => x.Id == product.Id);
        // The catalog entry drops by this instance's whole quantity, so other copies with the same
        // Id keep their share: catalog 5 minus a copy of 2 leaves 3.
        products.DecreaseQuantity(product.Quantity);

        if (pageModel.SelectedProducts.Contains(product))
        {
            pageModel.SelectedProducts.Remove(product);

            return;
        }

        // If the exact instance isn't selected, the first selection with the same Id is removed
        // instead.
        var pageProduct = pageModel.SelectedProducts.FirstOrDefault(x => x.Id == product.Id);

        if (pageProduct is not null)
        {
            pageModel.SelectedProducts.Remove(pageProduct);
        }
    }
}
