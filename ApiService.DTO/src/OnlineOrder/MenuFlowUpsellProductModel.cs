/*
 * One upsell product choice: ids, display text, price, optional kilojoules and a customisation
 * flag.
 */
namespace ApiService.DTO.OnlineOrder;

public class MenuFlowUpsellProductModel
{
	public long ProductId { get; set; }
	/// <summary>
	/// Newtonsoft.Json reads and writes this under the key PLU.
	/// </summary>
	[Newtonsoft.Json.JsonProperty("PLU")]
	public long Plu { get; set; }
	public string Name { get; set; }
	public string Description { get; set; }
	public decimal? Kilojoules { get; set; }
	public string PromptText { get; set; }
	public decimal Price { get; set; }
	public bool CanCustomise { get; set; }
}
