/*
 * Immutable settings for starting an order flow, carrying a preselected location either as an
 * object or as a location number, plus an optional order type id. Each constructor sets only one
 * of the two location forms and leaves the other null, so at most one is set.
 */
namespace SolbeLio.CoreModule.Models;

public readonly struct OrderConfigModel
{
    public SolbeLioLocationModel PreselectedLocation { get; }
    public int? PreselectedLocationNo { get; }
    public int? PreselectedOrderTypeId { get; }
    
    public OrderConfigModel(SolbeLioLocationModel preselectedLocation, int? preselectedOrderTypeId = null)
    {
        PreselectedLocationNo = null;
        PreselectedLocation = preselectedLocation;
        PreselectedOrderTypeId = preselectedOrderTypeId;
    }

    public OrderConfigModel(int? preselectedLocationNo = null, int? preselectedOrderTypeId = null)
    {
        PreselectedLocation = null;
        PreselectedLocationNo = preselectedLocationNo;
        PreselectedOrderTypeId = preselectedOrderTypeId;
    }
}
