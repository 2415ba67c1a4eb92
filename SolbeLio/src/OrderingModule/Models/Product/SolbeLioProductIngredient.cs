/*
 * Extends the shared recipe ingredient with an image and exposes base members through the SolbeLio
 * ingredient interface. It can be built from either a default or an optional ingredient option,
 * and a missing image becomes an empty one.
 */
using ApiService.DTO.Product;
using BusinessLogic.Core.Models.Product;
using NORRATEC.Mvvm.Models;
using SolbeLio.OrderingModule.Models.Interfaces;

namespace SolbeLio.OrderingModule.Models.Product;

public sealed class SolbeLioProductIngredient : NorratecProductIngredient, ISolbeLioIngredient
{
	public NorratecImageSource Image { get; }
	long ISolbeLioIngredient.IngredientProductId => base.IngredientProductId;
	decimal? ISolbeLioIngredient.Price => base.Price;
	int ISolbeLioIngredient.Quantity => base.Quantity;
	string ISolbeLioIngredient.Name => base.Name;
	int ISolbeLioIngredient.Kilojoules => base.Kilojoules;

	public SolbeLioProductIngredient(ProductRecipeDefaultIngredientOptionModel ingredient, NorratecImageSource image = null)
		: base(ingredient)
	{
		Image = image ?? new NorratecImageSource();
	}

	public SolbeLioProductIngredient(ProductRecipeOptionalIngredientGroupOptionModel ingredient, NorratecImageSource image = null)
		: base(ingredient)
	{
		Image = image ?? new NorratecImageSource();
	}

	public override NorratecProductIngredient Copy()
	{
		// The copy is rebuilt from whichever stored source option is set and keeps the same image.
		// The current Quantity is then copied onto it.
		var copy = _cleanDefaultProductIngredientOption != null
			? new SolbeLioProductIngredient(_cleanDefaultProductIngredientOption, Image)
			: new SolbeLioProductIngredient(_cleanOptionalProductIngredientOption, Image);
		copy.Quantity = Quantity;
		return copy;
	}
}
