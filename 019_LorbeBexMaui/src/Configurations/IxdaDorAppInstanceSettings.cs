using ApiService.DTO.Enums;
using SolbeLio.CoreModule.Configuration;
using SolbeLio.CoreModule.Enums;
using SolbeLio.CoreModule.Interfaces;
using SolbeLio.CoreModule.Models;
using SolbeLio.CoreModule.Models.Tipping;
using SolbeLio.HomeModule.Enums;

namespace LorbeBex.Maui.Configurations;

/// <inheritdoc cref="ISolbeLioInstanceSettings" />
public sealed record IxdaDorAppInstanceSettings : SolbeLioInstanceSettingsBase, ISolbeLioInstanceSettings
{
    /// <inheritdoc />
    public int? MinimumMemberAge { get; }

    /// <inheritdoc />
    public bool IsBirthdayRequired { get; }

    /// <inheritdoc />
    public double DefaultMapLatitude { get; }

    /// <inheritdoc />
    public double DefaultMapLongitude { get; }

    /// <inheritdoc />
    public bool IsSignWithAppleEnabled { get; }

    /// <inheritdoc />
    public string SaleNameStringFormat { get; }

    /// <inheritdoc />
    public bool AreOffersEnabled { get; }

    /// <inheritdoc />
    public bool ShouldProductsShowAverageDailyIntake { get; }

    /// <inheritdoc />
    public bool ShouldProductsAllowSpecialInstructions { get; }

    /// <inheritdoc />
    public bool ShowPointsAccountBalance { get; }

    /// <inheritdoc />
    public bool ShowPointsAccountBalanceOnMemberCard { get; }

    /// <inheritdoc />
    public bool IsAccountChargeEnabled { get; }

    /// <inheritdoc />
    public bool IsWalletEnabled { get; }

    /// <inheritdoc />
    public bool IsPayPalEnabled { get; }

    /// <inheritdoc />
    public bool IsBankTransferEnabled { get; }

    /// <inheritdoc />
    public bool DoesWeekStartAtMonday { get; }

    /// <inheritdoc />
    public TimeSpan DelayToShowOrderFeedback { get; }

    /// <inheritdoc />
    public bool IsLocationDescriptionVisible { get; }

    /// <inheritdoc />
    public TipToSkipConfig? TipToSkipConfig { get; }

    /// <inheritdoc />
    public bool IsMetricSystem { get; }

    /// <inheritdoc />
    public bool IsRewardsEnabled { get; }

    /// <inheritdoc />
    public string CurrencyCode { get; }

    /// <inheritdoc />
    public bool IsContactUsEnabled { get; }

    /// <inheritdoc />
    public bool DisplayTaxForPlatformPay { get; }

    /// <inheritdoc />
    public bool IsToSeatOrderingEnabled { get; }

    /// <inheritdoc />
    public bool HideOrderTracker { get; }

    /// <inheritdoc />
    public bool IsUsingStepProgressBar { get; }

    /// <inheritdoc />
    public TipConfig? TipConfig { get; }

    /// <inheritdoc />
    public bool HideVirtualBrandsOnDashboard { get; }

    /// <inheritdoc />
    public MemberBarcodeFormat MemberBarcodeFormat { get; }

    /// <inheritdoc />
    public AccountTopUpConfig? AccountTopUpConfig { get; }

    /// <inheritdoc />
    public string? StoreCountryIso2Code { get; }

    /// <inheritdoc />
    public AddressProviderType SupportedAddressProvider { get; }

    /// <inheritdoc />
    public bool HomePageOrderNowButtonVisible { get; }

    /// <inheritdoc />
    public bool HideSoldOutItems { get; }

    /// <inheritdoc />
    public override IReadOnlyList<HomePageGuestSection> HomePageGuestSectionsOrder { get; }

    /// <inheritdoc />
    public override IReadOnlyList<HomePageMemberSection> HomePageMemberSectionsOrder { get; }
}
