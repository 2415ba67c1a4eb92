/*
 * Favourite-product change kinds start at 1, so default zero names none.
 */
namespace BusinessLogic.Core.Enums
{
    public enum NorratecFavoriteProductModificationType
    {
        Addition = 1,
        Modification = 2,
        Removal = 3,
    }
}
