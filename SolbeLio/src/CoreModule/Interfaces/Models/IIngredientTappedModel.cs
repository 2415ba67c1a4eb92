namespace SolbeLio.CoreModule.Interfaces.Models;

/// <summary>
/// The ingredient a customisation tile hands to the ingredient commands when tapped.
/// </summary>
public interface IIngredientTappedModel
{
}
