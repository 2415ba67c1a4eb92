/*
 * Extends the shared recipe section with a display style, a fixed simple tile mode, an IsOpen flag
 * and a Description of the chosen ingredients. A section can start from a default or an optional
 * ingredient group, and Copy goes through a private constructor that keeps the style and tile
 * mode.
 */
using System.Linq;
using ApiService.DTO.Enums;
using ApiService.DTO.Product;
using BusinessLogic.Core.Models.Product;
using SolbeLio.OrderingModule.Enums;
using SolbeLio.OrderingModule.Models.Interfaces;

namespace SolbeLio.OrderingModule.Models.Product;

public sealed class SolbeLioProductSection : NorratecProductSection, ISolbeLioSection
{
	private string _description;
	private bool _isOpen;

	public DisplayGroupDisplayStyle? DisplayStyle { get; }
	public ProductIngredientTileMode? TileMode { get; }
	public string Description
	{
		get => _description;
		private set => SetProperty(ref _description, value);
	}
	public bool IsOpen
	{
		get => _isOpen;
		set => SetProperty(ref _isOpen, value);
	}

	public SolbeLioProductSection(ProductRecipeDefaultIngredientModel ingredient) : base(ingredient)
	{
		TileMode = ProductIngredientTileMode.Simple;
		DisplayStyle = ingredient.DisplayStyle;
		// Refreshing after the fields are set fills Description from the initial quantities,
		// instead of leaving it null until a later refresh.
		RefreshProperties();
	}
	public SolbeLioProductSection(ProductRecipeOptionalIngredientGroupModel ingredient) : base(ingredient)
	{
		TileMode = ProductIngredientTileMode.Simple;
		DisplayStyle = ingredient.DisplayStyle;
		RefreshProperties();
	}

	private SolbeLioProductSection(SolbeLioProductSection section) : base(section)
	{
		DisplayStyle = section.DisplayStyle;
		TileMode = section.TileMode;
		RefreshProperties();
	}

	public override NorratecProductSection Copy()
	{
		var copy = new SolbeLioProductSection(this);

		return copy;
	}

	/// <summary>
	/// Both factory overrides make the base create SolbeLioProductIngredient, the only type that
	/// RefreshDescription counts.
	/// </summary>
	protected override NorratecProductIngredient CreateIngredient(ProductRecipeDefaultIngredientOptionModel option)
	{
		return new SolbeLioProductIngredient(option);
	}
	protected override NorratecProductIngredient CreateIngredient(ProductRecipeOptionalIngredientGroupOptionModel option)
	{
		return new SolbeLioProductIngredient(option);
	}

	protected override void RefreshProperties()
	{
		base.RefreshProperties();
		RefreshDescription();
	}

	private void RefreshDescription()
	{
		// Ingredients at quantity zero are left out, and a quantity of one shows the bare name;
		// quantities 3 and 1 give "3 x A, B".
		Description = string.Join(", ", Ingredients.OfType<SolbeLioProductIngredient>()
			.Where(ingredient => ingredient.Quantity > 0)
			.Select(GetIngredientNameWithQuantity));
	}

	private static string GetIngredientNameWithQuantity(SolbeLioProductIngredient ingredient)
	{
		return ingredient.Quantity != 1 ? $"{ingredient.Quantity} x {ingredient.Name}" : ingredient.Name;
	}
}
