/*
 * Navigation payload that hands the currently selected ISolbeLioPaymentMethod to a payment-method
 * chooser.
 */
using SolbeLio.CoreModule.Interfaces.Models;

namespace SolbeLio.ProfileModule.NavigationModels;

public struct ChoosePaymentMethodNavigationModel
{
    public ISolbeLioPaymentMethod SelectedPaymentMethod { get; }

    public ChoosePaymentMethodNavigationModel(ISolbeLioPaymentMethod selectedPaymentMethod)
    {
        SelectedPaymentMethod = selectedPaymentMethod;
    }
}
