/*
 * Ingredient data: product id, optional image and price, quantity, name and kilojoules.
 */
using NORRATEC.Mvvm.Models;

namespace SolbeLio.OrderingModule.Models.Interfaces;

public interface ISolbeLioIngredient
{
    long IngredientProductId { get; }
    NorratecImageSource? Image { get; }
    decimal? Price { get; }
    int Quantity { get; }
    string Name { get; }
    int Kilojoules { get; }
}
