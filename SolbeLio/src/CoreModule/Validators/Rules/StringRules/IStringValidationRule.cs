namespace SolbeLio.CoreModule.Validators.Rules.StringRules
{
    /// <summary>
    /// A rule that validates text input.
    /// </summary>
    public interface IStringValidationRule : IValidationRule<string>
    {
    }
}
