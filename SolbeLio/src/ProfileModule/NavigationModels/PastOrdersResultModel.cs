/*
 * Result value carrying a PastOrdersResultType back from the past-orders screen.
 */
using SolbeLio.ProfileModule.Enums;

namespace SolbeLio.ProfileModule.NavigationModels;

public struct PastOrdersResultModel
{
    public PastOrdersResultType Type { get; }

    public PastOrdersResultModel(PastOrdersResultType type)
    {
        Type = type;
    }
}
