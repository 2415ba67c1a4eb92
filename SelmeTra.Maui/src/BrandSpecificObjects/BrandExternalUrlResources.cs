/*
 * Supplies this brand's external web addresses as overrides of the protected inner properties that
 * ExternalUrlResourcesBase declares. Support and privacy each get their own page, and every other
 * link points at one shared terms page.
 */
using SolbeLio.CoreModule.Resources;

namespace SelmeTra.Maui.BrandSpecificObjects;

public sealed class BrandExternalUrlResources : ExternalUrlResourcesBase
{
    /// <summary>
    /// All five terms-style links read this one constant, so changing it moves all of them
    /// together.
    /// </summary>
    private const string TermsAndConditionsUrl = "https://dessertbrand.example/terms-conditions/";
    
    protected override string SupportExternalUrlInner { get; } = "https://dessertbrand.example/contact-us/";
    protected override string LegalExternalUrlInner { get; } = TermsAndConditionsUrl;
    protected override string PrivacyExternalUrlInner { get; } = "https://dessertbrand.example/privacy-policy/";
    protected override string ProgramTermsExternalUrlInner { get; } = TermsAndConditionsUrl;
    protected override string ApplicationTermsExternalUrlInner { get; } = TermsAndConditionsUrl;
    protected override string RewardsRulesExternalUrlInner { get; } = TermsAndConditionsUrl;
    protected override string TermsExternalUrlInner { get; } = TermsAndConditionsUrl;
}
