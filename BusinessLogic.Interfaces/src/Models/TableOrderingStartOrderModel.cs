/*
 * Immutable input for starting a table order; menu, brand flag, row, seat and table may be null.
 */
namespace BusinessLogic.Interfaces.Models
{
    public sealed record TableOrderingStartOrderModel(
         int LocationNo,
             int OrderTypeId,
             int? OnlineMenuId,
             bool? IsVirtualBrandOnlineMenu,
             int? RowNo,
             int? SeatNo,
             int? TableNo);
}
