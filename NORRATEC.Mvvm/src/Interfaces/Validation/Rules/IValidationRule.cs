/*
 * Declares a rule exposing its current outcome, texts for both outcomes, and a typed Validate
 * check.
 */
namespace NORRATEC.Mvvm.Interfaces.Validation.Rules
{
	public interface IValidationRule
	{
		bool IsValid { get; }

		string ValidText { get; }

		string InvalidText { get; }
	}

	public interface IValidationRule<in T> : IValidationRule
	{
		bool Validate(T value);
	}
}
