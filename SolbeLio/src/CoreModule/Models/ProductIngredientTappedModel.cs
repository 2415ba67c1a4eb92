/*
 * Pairs a tapped product ingredient with its section in an immutable record; record equality
 * compares both members.
 */
using SolbeLio.CoreModule.Interfaces.Models;
using SolbeLio.OrderingModule.Models.Product;

namespace SolbeLio.CoreModule.Models;

public record ProductIngredientTappedModel(
	SolbeLioProductSection Section,
	SolbeLioProductIngredient Ingredient
	) : IIngredientTappedModel;
