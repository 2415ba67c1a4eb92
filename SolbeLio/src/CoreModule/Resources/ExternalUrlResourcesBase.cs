/*
 * Exposes a set of external links as static properties that each read one abstract property from
 * whichever subclass instance is assigned to Current, so a subclass supplies the actual strings
 * once and callers read them statically.
 */
namespace SolbeLio.CoreModule.Resources
{
	public abstract class ExternalUrlResourcesBase
	{
		/// <summary>
		/// Must be assigned before any static URL property is read, because each getter
		/// dereferences Current and a null here throws NullReferenceException.
		/// </summary>
		public static ExternalUrlResourcesBase Current { get; set; }
		
		public static string SupportExternalUrl => Current.SupportExternalUrlInner;
		protected abstract string SupportExternalUrlInner { get; }
		
		public static string LegalExternalUrl => Current.LegalExternalUrlInner;
		protected abstract string LegalExternalUrlInner { get; }
		
		public static string TermsExternalUrl => Current.TermsExternalUrlInner;
		protected abstract string TermsExternalUrlInner { get; }
		
		public static string PrivacyExternalUrl => Current.PrivacyExternalUrlInner;
		protected abstract string PrivacyExternalUrlInner { get; }
		
		public static string ProgramTermsExternalUrl => Current.ProgramTermsExternalUrlInner;
		protected abstract string ProgramTermsExternalUrlInner { get; }
		
		public static string ApplicationTermsExternalUrl => Current.ApplicationTermsExternalUrlInner;
		protected abstract string ApplicationTermsExternalUrlInner { get; }
		
		public static string RewardsRulesExternalUrl => Current.RewardsRulesExternalUrlInner;
		protected abstract string RewardsRulesExternalUrlInner { get; }
	}
}
