/*
 * Result of order configuration, wrapping a single OrderConfigResult value for the caller.
 */
using SolbeLio.OrderingModule.Enums;

namespace SolbeLio.OrderingModule.NavigationModels;

public readonly struct OrderConfigResultModel
{
    public OrderConfigResult Result { get; }


    public OrderConfigResultModel(OrderConfigResult result)
    {
        Result = result;
    }
}
