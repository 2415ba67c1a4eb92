/*
 * Section display settings; both the style and the tile mode are nullable.
 */
using ApiService.DTO.Enums;
using SolbeLio.OrderingModule.Enums;

namespace SolbeLio.OrderingModule.Models.Interfaces;

public interface ISolbeLioSection
{
    DisplayGroupDisplayStyle? DisplayStyle { get; }
    
    ProductIngredientTileMode? TileMode { get; }
}
