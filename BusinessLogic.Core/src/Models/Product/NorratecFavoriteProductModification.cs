/*
 * Represents a single ingredient change on a favourite product, either an addition, a modification
 * or a removal, identified by the ingredient's PLU and tagged by Type. The value constructor and
 * the three DTO constructors all set Type. Additions and modifications take their quantity from
 * the DTO's Qty, while removals leave Quantity null.
 */
using ApiService.DTO.FavoriteOrders;
using BusinessLogic.Core.Enums;

namespace BusinessLogic.Core.Models.Product;

public class NorratecFavoriteProductModification
{
    public long Plu { get; }

    public int? Quantity { get; }

    public NorratecFavoriteProductModificationType Type { get; }

    /// <summary>
    /// Quantity defaults to null, which is how the removal path builds entries through this
    /// constructor.
    /// </summary>
    public NorratecFavoriteProductModification(long plu, NorratecFavoriteProductModificationType type, int? quantity = null)
    {
        Plu = plu;
        Type = type;
        Quantity = quantity;
    }

    public NorratecFavoriteProductModification(MemberFavouriteItemAdditionModel addition)
    {
        Plu = addition.IngredientPlu;
        Type = NorratecFavoriteProductModificationType.Addition;
        Quantity = (int)addition.Qty;
    }

    public NorratecFavoriteProductModification(MemberFavouriteItemModificationModel modification)
    {
        Plu = modification.IngredientPlu;
        Type = NorratecFavoriteProductModificationType.Modification;
        Quantity = (int)modification.Qty;
    }

    /// <summary>
    /// Removals carry no quantity, so Quantity stays null.
    /// </summary>
    public NorratecFavoriteProductModification(MemberFavouriteItemRemovalModel removal)
    {
        Plu = removal.IngredientPlu;
        Type = NorratecFavoriteProductModificationType.Removal;
    }
}
