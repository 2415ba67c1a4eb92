/*
 * Returns the special-instructions text from that screen; null is allowed.
 */
namespace SolbeLio.OrderingModule.NavigationModels;

public readonly struct SpecialInstructionsResultModel
{
    public string? SpecialInstructions { get; }


    public SpecialInstructionsResultModel(string? specialInstructions)
    {
        SpecialInstructions = specialInstructions;
    }
}
