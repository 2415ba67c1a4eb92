/*
 * Exposes per-instance settings the app reads for feature toggles, payment options, regional
 * formatting, tipping, top-up and home page layout. Every member is a getter with no setter, so
 * the implementation alone decides where the values come from. Most members are bool flags, while
 * others carry typed configs such as TipConfig, TipToSkipConfig and AccountTopUpConfig, or enums
 * such as MemberBarcodeFormat and AddressProviderType.
 */
using ApiService.DTO.Enums;
using SolbeLio.CoreModule.Enums;
using SolbeLio.CoreModule.Models;
using SolbeLio.CoreModule.Models.Tipping;
using SolbeLio.HomeModule.Enums;

namespace SolbeLio.CoreModule.Interfaces;

public interface ISolbeLioInstanceSettings
{
    /// <summary>
    /// Nullable, so an instance may set no minimum age at all.
    /// </summary>
    int? MinimumMemberAge { get; }

    bool IsBirthdayRequired { get; }

    double DefaultMapLatitude { get; }

    double DefaultMapLongitude { get; }

    bool IsSignWithAppleEnabled { get; }

    string SaleNameStringFormat { get; }

    bool AreOffersEnabled { get; }

    bool ShouldProductsShowAverageDailyIntake { get; }

    bool ShouldProductsAllowSpecialInstructions { get; }

    bool ShowPointsAccountBalance { get; }

    bool ShowPointsAccountBalanceOnMemberCard { get; }

    bool IsAccountChargeEnabled { get; }

    bool IsWalletEnabled { get; }

    bool IsPayPalEnabled { get; }

    bool IsBankTransferEnabled { get; }

    bool DoesWeekStartAtMonday { get; }

    TimeSpan DelayToShowOrderFeedback { get; }

    bool IsLocationDescriptionVisible { get; }

    TipToSkipConfig TipToSkipConfig { get; }

    bool IsMetricSystem { get; }

    bool IsRewardsEnabled { get; }

    string CurrencyCode { get; }

    bool IsContactUsEnabled { get; }

    bool DisplayTaxForPlatformPay { get; }

    TipConfig TipConfig { get; }

    bool IsToSeatOrderingEnabled { get; }

    bool HideOrderTracker { get; }

    bool IsUsingStepProgressBar { get; }

    bool HideVirtualBrandsOnDashboard { get; }

    MemberBarcodeFormat MemberBarcodeFormat { get; }

    AccountTopUpConfig AccountTopUpConfig { get; }

    string StoreCountryIso2Code { get; }

    AddressProviderType SupportedAddressProvider { get; }

    bool HomePageOrderNowButtonVisible { get; }

    int RegionSearchRadius { get; }

    IReadOnlyList<HomePageGuestSection> HomePageGuestSectionsOrder { get; }

    IReadOnlyList<HomePageMemberSection> HomePageMemberSectionsOrder { get; }

    bool HideSoldOutItems { get; }
}
