/*
 * Stores-popup input. The constructor takes a plain int, so SelectedOrderTypeId is null only for a
 * default instance.
 */
namespace SolbeLio.OrderingModule.NavigationModels;

public readonly struct StoresPopupNavigationalModel
{
    public int? SelectedOrderTypeId { get; }


    public StoresPopupNavigationalModel(int selectedOrderTypeId)
    {
        SelectedOrderTypeId = selectedOrderTypeId;
    }
}
