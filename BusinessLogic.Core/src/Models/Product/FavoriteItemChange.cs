/*
 * Wraps one favourite-item change, a removal, a swap or a modification, in a single type. Each
 * implicit conversion fills only the property for the DTO it receives and leaves the other two
 * null, and Empty has all three null.
 */
using ApiService.DTO.FavoriteOrders;

namespace BusinessLogic.Core.Models.Product;

public class FavoriteItemChange
{
    public MemberFavouriteItemRemovalModel? Removal { get; }

    public MemberFavouriteItemSwapModel? Swap { get; }

    public MemberFavouriteItemModificationModel? Modification { get; }

    public static FavoriteItemChange Empty { get; } = new(null, null, null);

    /// <summary>
    /// Private, so instances come only from Empty or the three conversions, which keeps at most one
    /// property non-null.
    /// </summary>
    private FavoriteItemChange(MemberFavouriteItemRemovalModel? removal, MemberFavouriteItemSwapModel? swap,
        MemberFavouriteItemModificationModel? modification)
    {
        Removal = removal;
        Swap = swap;
        Modification = modification;
    }

    public static implicit operator FavoriteItemChange(MemberFavouriteItemRemovalModel removal)
    {
        return new FavoriteItemChange(removal, null, null);
    }

    public static implicit operator FavoriteItemChange(MemberFavouriteItemSwapModel swap)
    {
        return new FavoriteItemChange(null, swap, null);
    }

    public static implicit operator FavoriteItemChange(MemberFavouriteItemModificationModel modification)
    {
        return new FavoriteItemChange(null, null, modification);
    }
}
