/*
 * Account-charge payment method with a fixed AccountCharge type and a selection flag. The flag is
 * its only mutable state and is written through the base class's SetProperty helper.
 */
using SolbeLio.CoreModule.Interfaces.Models;
using SolbeLio.OrderingModule.Enums;
using MITAREL.Agnostics.BaseObjects;

namespace SolbeLio.CoreModule.Models.PaymentMethods;

public class SolbeLioAccountCharge : NotifyPropertyChanged, ISolbeLioPaymentMethod
{
    #region Fields

    private bool _isSelected;

    #endregion

    #region Properties

    public PaymentMethodType Type => PaymentMethodType.AccountCharge;
    public bool IsSelected
    {
        get => _isSelected;
        set => SetProperty(ref _isSelected, value);
    }

	#endregion
}
