/*
 * Values start at one, so a default of zero matches no member.
 */
namespace SolbeLio.OrderingModule.Enums;

public enum ProductIngredientTemplateType
{
    Tile = 1,
    Pill = 2
}
