/*
 * Wraps a tapped extra ingredient in an immutable record that can be passed wherever an
 * IIngredientTappedModel is expected.
 */
using NORRATEC.Interfaces.Models;
using SolbeLio.CoreModule.Interfaces.Models;
using SolbeLio.OrderingModule.Models.Product;

namespace SolbeLio.CoreModule.Models;

public record ProductExtraIngredientTappedModel(
	SolbeLioProductExtraIngredient Ingredient
	) : IIngredientTappedModel;
