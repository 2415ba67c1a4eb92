/*
 * Immutable value holding one flag, OrderStarted, which is fixed when the struct is constructed.
 */
namespace SolbeLio.StoresModule.NavigationModels;

public readonly struct StoreDetailsResultModel
{
    public bool OrderStarted { get; }

    public StoreDetailsResultModel(bool orderStarted)
    {
        OrderStarted = orderStarted;
    }
}
