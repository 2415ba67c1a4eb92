/*
 * Wraps a payment method with a display index, a selection flag and an enabled state derived from
 * the method's type.
 */
using System;
using SolbeLio.CoreModule.Interfaces.Models;
using SolbeLio.CoreModule.Models.PaymentMethods;
using SolbeLio.OrderingModule.Enums;
using MITAREL.Agnostics.BaseObjects;

namespace SolbeLio.CoreModule.DesignModels
{
    public class SolbeLioPaymentMethodDesignModel : NotifyPropertyChanged
    {
        private bool _isSelected;

        /// <summary>
        /// The default index int.MaxValue is the largest int, so a method given no index compares
        /// after every explicitly indexed one in an ascending order.
        /// </summary>
        public SolbeLioPaymentMethodDesignModel(ISolbeLioPaymentMethod paymentMethod, int displayIndex = int.MaxValue)
        {
            PaymentMethod = paymentMethod;
            DisplayIndex = displayIndex;
        }

        public ISolbeLioPaymentMethod PaymentMethod { get; }

        public int DisplayIndex { get; }

        /// <summary>
        /// Evaluated on each read rather than cached, so a card's expiry state is checked every
        /// time.
        /// </summary>
        public bool IsEnabled => EnsureIsEnabled();

        public bool IsSelected
        {
            get => _isSelected;
            set => SetProperty(ref _isSelected, value);
        }

        /// <summary>
        /// Only credit cards can be disabled, when expired; the cast assumes a CreditCard type is a
        /// SolbeLioCreditCard, and any unlisted type throws ArgumentOutOfRangeException from the
        /// IsEnabled getter.
        /// </summary>
        private bool EnsureIsEnabled()
            => PaymentMethod.Type switch
            {
                PaymentMethodType.CreditCard => !((SolbeLioCreditCard)PaymentMethod).IsExpired,
                PaymentMethodType.PlatformPay => true,
                PaymentMethodType.BankTransfer => true,
                PaymentMethodType.TemporaryCard => true,
                PaymentMethodType.AccountCharge => true,
                PaymentMethodType.PayPal => true,
                _ => throw new ArgumentOutOfRangeException(nameof(PaymentMethod.Type), $"{PaymentMethod.Type} is not supported.")
            };
    }
}
