/*
 * Overrides the protected URL properties of ExternalUrlResourcesBase with fixed web addresses for
 * this brand. Each override is a get-only auto-property, so its value is set once per instance and
 * never changes.
 */
using SolbeLio.CoreModule.Resources;

namespace LorbeBex.Maui.BrandSpecificObjects;
/// <summary>
/// BrandExternalUrlResources class.
/// </summary>
public sealed class BrandExternalUrlResources : ExternalUrlResourcesBase
{
	/// <summary>
	/// This one constant backs the legal, rewards-rules and terms properties, so editing it changes
	/// all three together.
	/// </summary>
	private const string RewardsLink = "https://cafe-brand.example/rewards-program-terms-and-conditions/";

	protected override string SupportExternalUrlInner { get; } = "https://cafe-brand.example/guest-feedback/";

	protected override string LegalExternalUrlInner { get; } = RewardsLink;

	protected override string PrivacyExternalUrlInner { get; } = "https://cafe-brand.example/privacy-policy/";

	protected override string ProgramTermsExternalUrlInner { get; } = "https://cafe-brand.example/loyalty/";

	protected override string ApplicationTermsExternalUrlInner { get; } = "https://cafe-brand.example/terms-and-conditions/";

	protected override string RewardsRulesExternalUrlInner { get; } = RewardsLink;

	protected override string TermsExternalUrlInner { get; } = RewardsLink;
}
