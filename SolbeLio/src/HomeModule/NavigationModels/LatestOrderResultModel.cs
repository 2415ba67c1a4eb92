/*
 * Readonly result telling whether the order was placed again.
 */
namespace SolbeLio.HomeModule.NavigationModels;

public readonly struct LatestOrderResultModel
{
    public bool IsReordered { get; }

    public LatestOrderResultModel(bool isReordered)
    {
        IsReordered = isReordered;
    }
}
