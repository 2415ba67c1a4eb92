/*
 * Fixed settings for this app instance, read by the SolbeLio core through
 * ISolbeLioInstanceSettings, covering map position, ordering, rewards, tips and currency display.
 * The properties with initializers switch features on or set values. The block after them has
 * none, so each of those returns its type's default.
 */
using System;
using System.Linq;
using SolbeLio.CoreModule.Models;
using SolbeLio.CoreModule.Interfaces;

namespace LorbeBex.Configurations
{
    public sealed class IxdaDorAppInstanceSettings : ISolbeLioInstanceSettings
    {
        /// <summary>
        /// Default map centre in decimal degrees; the negative latitude places it south of the
        /// equator.
        /// </summary>
        public double DefaultMapLatitude { get; } = -33.835354;
        public double DefaultMapLongitude { get; } = 151.064852;
        public bool IsSignWithAppleEnabled { get; } = true;
        /// <summary>
        /// Composite format string: string.Format(SaleNameStringFormat, 42) yields "LorbeBex Order:
        /// 42".
        /// </summary>
        public string SaleNameStringFormat { get; } = "LorbeBex Order: {0}";
        public bool ShouldProductsShowAverageDailyIntake { get; } = true;
        public bool ShouldProductsAllowSpecialInstructions { get; } = true;
        public bool ShowPointsAccountBalance { get; } = true;
        public bool ShowPointsAccountBalanceOnMemberCard { get; } = true;
        public bool DoesWeekStartAtMonday { get; } = true;
        public TimeSpan DelayToShowOrderFeedback { get; } = TimeSpan.FromSeconds(10);
        public bool IsLocationDescriptionVisible { get; } = true;
        public bool IsMetricSystem { get; } = true;
        public bool IsRewardsEnabled { get; } = true;
        public string CurrencyCode { get; } = @"AUD";
        /// <summary>
        /// Built from an empty amount list with false as the second argument.
        /// </summary>
        public TipConfig TipConfig { get; } = new TipConfig(Enumerable.Empty<decimal>(), false);
        public string StoreCountryIso2Code { get; } = @"AU";

        /// <summary>
        /// From here down nothing has an initializer: MinimumMemberAge is null, TipToSkipConfig
        /// holds its type's default, and every bool is false.
        /// </summary>
        public int? MinimumMemberAge { get; }
        public bool IsBirthdayRequired { get; }
        public bool AreOffersEnabled { get; }
        public bool IsAccountChargeEnabled { get; }
        public bool IsWalletEnabled { get; }
        public bool IsPayPalEnabled { get; }
        public bool IsBankTransferEnabled { get; }
        public TipToSkipConfig TipToSkipConfig { get; }
        public bool IsContactUsEnabled { get; }
        public bool DisplayTaxForPlatformPay { get; }
        public bool IsToSeatOrderingEnabled { get; }
        public bool HideOrderTracker { get; }
        public bool IsUsingStepProgressBar { get; }
        public bool HideVirtualBrandsOnDashboard { get; }

    }
}
