/*
 * Readonly navigation input for table-ordering scanning. It holds the ordering type, whether entry
 * is manual, and an optional ordering location and order type id.
 */
using SolbeLio.CoreModule.Enums;
using SolbeLio.CoreModule.Models;

namespace SolbeLio.HomeModule.NavigationModels;

public readonly struct TableOrderingScannerNavigationModel
{
    public TableOrderingType TableOrderingType { get; }

    public bool IsEnteringManually { get; }

    public SolbeLioLocationModel? OrderingLocation { get; }

    public int? SelectedOrderTypeId { get; }

    /// <summary>
    /// All four values are stored as given; nothing is validated here.
    /// </summary>
    public TableOrderingScannerNavigationModel(TableOrderingType tableOrderingType, bool isEnteringManually, SolbeLioLocationModel? orderingLocation, int? selectedOrderTypeId)
    {
        TableOrderingType = tableOrderingType;
        IsEnteringManually = isEnteringManually;
        OrderingLocation = orderingLocation;
        SelectedOrderTypeId = selectedOrderTypeId;
    }
}
