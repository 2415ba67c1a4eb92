/*
 * Outcomes of a reorder: nothing reordered, go to stores, success or canceled.
 */
namespace SolbeLio.OrderingModule.Enums
{
    public enum ReorderingResult
    {
        NoItemsReordered,
        NavigateToStores,
        Success,
        Canceled
    }
}
