/*
 * Brand-wide feature switches and display defaults, read through ISolbeLioInstanceSettings. Each
 * property is read-only and set once when the record is built. A property with an initializer
 * turns a feature on or sets a value. A property without one keeps the C# default: false for
 * booleans, null for nullable and reference types, and the zero value for enums. So enabling a
 * feature here means adding an initializer, not changing logic.
 */
using ApiService.DTO.Enums;
using SolbeLio.CoreModule.Configuration;
using SolbeLio.CoreModule.Enums;
using SolbeLio.CoreModule.Interfaces;
using SolbeLio.CoreModule.Models;
using SolbeLio.CoreModule.Models.Tipping;

namespace SelmeTra.Maui.Configurations;

public sealed record AllaNorAppInstanceSettings : SolbeLioInstanceSettingsBase, ISolbeLioInstanceSettings
{
    public bool IsBirthdayRequired { get; } = true;
    /// <summary>
    /// Fallback map position in decimal degrees; the negative latitude places it south of the
    /// equator.
    /// </summary>
    public double DefaultMapLatitude { get; } = -33.865143;
    public double DefaultMapLongitude { get; } = 151.2099;
    /// <summary>
    /// {0} is a composite-format slot, so formatting with order 42 gives "SelmeTra Order: 42".
    /// </summary>
    public string SaleNameStringFormat { get; } = "SelmeTra Order: {0}";
    public bool ShouldProductsShowAverageDailyIntake { get; } = true;
    public bool ShowPointsAccountBalance { get; } = true;
    /// <summary>
    /// Null rather than zero, so no minimum age value is set.
    /// </summary>
    public int? MinimumMemberAge { get; } = null;
    public bool ShowPointsAccountBalanceOnMemberCard { get; } = true;
    public bool DoesWeekStartAtMonday { get; } = true;
    public TimeSpan DelayToShowOrderFeedback { get; } = TimeSpan.FromSeconds(10);
    public bool IsLocationDescriptionVisible { get; } = true;
    public bool IsMetricSystem { get; } = true;
    public bool IsRewardsEnabled { get; } = true;
    public bool IsSignWithAppleEnabled { get; }
    public string CurrencyCode { get; } = "AUD";
    public bool IsPayByPointsEnabled { get; } = true;
    public bool IsContactUsEnabled { get; } = true;
    public bool AreOffersEnabled { get; }
    public TipConfig TipConfig { get; } = new([], false);
    public bool ShouldProductsAllowSpecialInstructions { get; }
    public bool IsTableOrderingEnabled { get; }
    public bool IsAccountChargeEnabled { get; }
    public bool IsWalletEnabled { get; }
    public bool IsPayPalEnabled { get; }
    public bool IsBankTransferEnabled { get; }
    public TipToSkipConfig TipToSkipConfig { get; }
    public bool DisplayTaxForPlatformPay { get; }
    public bool IsToSeatOrderingEnabled { get; }
    public bool HideOrderTracker { get; }
    public bool IsUsingStepProgressBar { get; }
    public bool HideVirtualBrandsOnDashboard { get; }
    public MemberBarcodeFormat MemberBarcodeFormat { get; }
    public AccountTopUpConfig AccountTopUpConfig { get; }
    public string? StoreCountryIso2Code { get; }
    public AddressProviderType SupportedAddressProvider { get; }
    public bool HomePageOrderNowButtonVisible { get; }
    public bool HideSoldOutItems { get; }
}
