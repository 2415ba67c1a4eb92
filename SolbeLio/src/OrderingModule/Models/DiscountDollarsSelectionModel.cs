/*
 * Holds the discount-dollars choice as change-notifying state: whether redemption is selected, the
 * amount, and its validation state. HasSelectionChanged merges the property-change streams of the
 * flag and the amount only, so a change to the validation state alone does not fire it. Clear
 * resets all three.
 */
using System.ComponentModel;
using System.Reactive;
using System.Reactive.Linq;
using MITAREL.Agnostics.BaseObjects;
using MITAREL.Core.Extensions;
using SolbeLio.CoreModule.Enums;

namespace SolbeLio.OrderingModule.Models;

public class DiscountDollarsSelectionModel : NotifyPropertyChanged
{
    private bool  _isRedeemDiscountDollarsSelected;
    private decimal _discountDollarsValue;
    private ValidationState _discountDollarsValidationState;

    
    public IObservable<EventPattern<PropertyChangedEventArgs>> HasSelectionChanged()
    {
        return this.GetPropertyChangedObservable(nameof(IsRedeemDiscountDollarsSelected))
                   .Merge(this.GetPropertyChangedObservable(nameof(DiscountDollarsValue)));
    }
    
    
    public bool IsRedeemDiscountDollarsSelected
    {
        get => _isRedeemDiscountDollarsSelected;
        set => SetProperty(ref _isRedeemDiscountDollarsSelected, value);
    }
    
    public decimal DiscountDollarsValue
    {
        get => _discountDollarsValue;
        set => SetProperty(ref _discountDollarsValue, value);
    }


    public ValidationState DiscountDollarsValidationState
    {
        get => _discountDollarsValidationState;
        set => SetProperty(ref _discountDollarsValidationState, value);
    }

    /// <summary>
    /// Every reset is assigned through a property and so passes through SetProperty, which lets
    /// HasSelectionChanged observers see the cleared flag and amount.
    /// </summary>
    public void Clear()
    {
        IsRedeemDiscountDollarsSelected = false;
        DiscountDollarsValue          = 0m;
        DiscountDollarsValidationState  = ValidationState.NotValidated;
    }
}
