/*
 * One tip choice, held either as a fixed amount or as a percentage. SetOrderTotal works out the
 * other value from the order total. Skip and Custom options are built from their type alone, so
 * their amount and percentage stay at 0, and SetOrderTotal does not change them.
 */
using SolbeLio.CoreModule.Models.Tipping;
using SolbeLio.OrderingModule.Enums;
using MITAREL.Agnostics.BaseObjects;

namespace SolbeLio.OrderingModule.Models
{
    public class SolbeLioTippingOption : NotifyPropertyChanged
    {
        private decimal _amount;
        private int _tipPercentage;
        private bool _isSelected;

        #region Public Properties

        public TippingOptionType TippingOptionType { get; }
        public decimal Amount
        {
            get => _amount;
            private set => SetProperty(ref _amount, value);
        }
        public int TipPercentage
        {
            get => _tipPercentage;
            private set => SetProperty(ref _tipPercentage, value);
        }
        public bool IsSelected
        {
            get => _isSelected;
            set => SetProperty(ref _isSelected, value);
        }

        #endregion

        #region Constructors

        public SolbeLioTippingOption(decimal value, TipType tipType)
        {
            // A tip type other than Amount or Percentage leaves both values at 0 and
            // TippingOptionType at its default.
            switch (tipType)
            {
                case TipType.Amount:
                    Amount = value;
                    TippingOptionType = TippingOptionType.FixedAmount;
                    break;
                case TipType.Percentage:
                    // The cast truncates the value. For example, 12.5 is stored as 12.
                    TipPercentage = (int)value;
                    TippingOptionType = TippingOptionType.Percentage;
                    break;
            }
        }

        public SolbeLioTippingOption(TippingOptionType tippingOptionType)
        {
            TippingOptionType = tippingOptionType;
        }

        #endregion

        #region Public Methods

        public void SetOrderTotal(decimal? orderTotal)
        {
            switch (TippingOptionType)
            {
                case TippingOptionType.FixedAmount:
                    // A null or zero total would mean dividing by zero, so the percentage is reset
                    // to 0 instead.
                    if (!orderTotal.HasValue || orderTotal == 0)
                    {
                        TipPercentage = 0;
                        break;
                    }
                    // For example, a tip of 5 on a total of 40 gives 12.5, which is truncated to
                    // 12.
                    TipPercentage = (int)(Amount / orderTotal.Value * 100) ;
                    break;
                case TippingOptionType.Percentage:
                    if (!orderTotal.HasValue || orderTotal == 0)
                    {
                        Amount = 0;
                        break;
                    }
                    // For example, 15 percent of 40 gives 6. The result is not rounded, so the
                    // decimal keeps every digit of the division.
                    Amount = TipPercentage * orderTotal.Value / 100;
                    break;
            }
        }

        #endregion
    }
}
