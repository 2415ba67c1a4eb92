/*
 * Records one ingredient swap as the PLU that is replaced (OldPlu) and the PLU that replaces it
 * (NewPlu).
 */
using ApiService.DTO.FavoriteOrders;

namespace BusinessLogic.Core.Models.Product;

public class NorratecFavoriteProductSwap
{
    public long NewPlu { get; }

    public long OldPlu { get; }

    /// <summary>
    /// The new PLU comes first, so callers passing positional arguments must keep that order.
    /// </summary>
    public NorratecFavoriteProductSwap(long newPlu, long oldPlu)
    {
        NewPlu = newPlu;
        OldPlu = oldPlu;
    }

    public NorratecFavoriteProductSwap(MemberFavouriteItemSwapModel swap)
    {
        NewPlu = swap.NewPlu;
        OldPlu = swap.OldPlu;
    }
}
