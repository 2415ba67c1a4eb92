/*
 * Immutable record holding one upsell offer's product, menu flow, prompt and price, compared by
 * value.
 */
namespace BusinessLogic.Core.Models.Upsells;

public record NorratecUpsellProduct(
    long ProductId,
    int UpsellMenuFlowId,
    string PromptText,
    decimal Price);
