/*
 * Order in which items are picked by price to be given free.
 */
namespace ApiService.DTO.Enums
{
    public enum GiveForFreeOrder
    {
        LeastExpensiveFirst,
        MostExpensiveFirst,
        SecondMostExpensive
    }
}
