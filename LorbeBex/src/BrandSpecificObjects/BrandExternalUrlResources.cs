/*
 * Supplies the brand's external web addresses by overriding the protected Inner string properties
 * of ExternalUrlResourcesBase; each is a get-only auto-property whose initializer fixes its value
 * when the object is built.
 */
using SolbeLio.CoreModule.Resources;

namespace LorbeBex.BrandSpecificObjects
{
	public class BrandExternalUrlResources : ExternalUrlResourcesBase
	{
		protected override string SupportExternalUrlInner { get; } = "https://brand.example/guest-feedback/";
		protected override string LegalExternalUrlInner { get; } = "https://brand.example/terms-and-conditions/";
		protected override string PrivacyExternalUrlInner { get; } = "https://brand.example/privacy-policy/";

		protected override string ProgramTermsExternalUrlInner { get; } = "https://brand.example/loyalty/";
		/// <summary>
		/// Same address as the legal page; the rewards rules and general terms below likewise share
		/// one address.
		/// </summary>
		protected override string ApplicationTermsExternalUrlInner { get; } = "https://brand.example/terms-and-conditions/";
		protected override string RewardsRulesExternalUrlInner { get; } = "https://brand.example/rewards-program-terms-and-conditions/";
		protected override string TermsExternalUrlInner { get; } = "https://brand.example/rewards-program-terms-and-conditions/";
	}
}
