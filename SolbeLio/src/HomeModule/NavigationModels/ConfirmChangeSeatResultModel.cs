/*
 * Readonly result telling whether the seat change was confirmed.
 */
namespace SolbeLio.HomeModule.NavigationModels;

public readonly struct ConfirmChangeSeatResultModel
{
    public bool IsConfirmed { get; }

    public ConfirmChangeSeatResultModel(bool isConfirmed)
    {
        IsConfirmed = isConfirmed;
    }
}
