/*
 * Passes existing special-instructions text, possibly null, into the special-instructions screen.
 */
namespace SolbeLio.OrderingModule.NavigationModels;

public struct SpecialInstructionsNavigationModel
{
    public string? SpecialInstructions { get; }
    
    public SpecialInstructionsNavigationModel(string? specialInstructions)
    {
        SpecialInstructions = specialInstructions;
    }
}
