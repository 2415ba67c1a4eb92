using System;
using SolbeLio.CoreModule.Enums;
using MITAREL.Agnostics.BaseObjects;

namespace SolbeLio.CoreModule.Models
{
    /// <summary>
    /// Observable member balance. Balance is recomputed whenever the points change and raises a
    /// change notification.
    /// </summary>
    public class SolbeLioMemberBalanceModel: NotifyPropertyChanged
    {
        private readonly decimal? _redemptionRate;
        private decimal _balance;

        public decimal RedeemablePoints { get; private set; }
        public BalanceDisplayMode CardBalanceDisplayMode { get; }
        public decimal Balance 
        { 
            get => _balance;
            private set => SetProperty(ref _balance, value);
        }

        public SolbeLioMemberBalanceModel( decimal redeemablePoints, decimal? redemptionRate)
        {
            RedeemablePoints = redeemablePoints;
            _redemptionRate = redemptionRate;
            // A redemption rate means points are shown converted to currency. Without a rate,
            // the balance is the point count and is shown as points.
            CardBalanceDisplayMode = _redemptionRate.HasValue ? BalanceDisplayMode.Currency : BalanceDisplayMode.Points;

            RefreshBalance();
        }

        public void UpdateRedeemablePoints(decimal redeemablePoints)
        {
            RedeemablePoints = redeemablePoints;
            RefreshBalance();
        }

        /// <summary>
        /// Example: 1234.5 points at rate 0.01 is 12.345, which becomes 12.34. Floor goes toward
        /// negative infinity, so -1.235 becomes -1.24.
        /// </summary>
        private void RefreshBalance()
        {
            //round down balance to the hundredths
            Balance = Math.Floor((_redemptionRate.HasValue ? RedeemablePoints * _redemptionRate.Value : RedeemablePoints) * 100m) / 100m;
        }
    }
}
