namespace SolbeLio.CoreModule.Validators.Rules;

/// <summary>
/// Represents a single rule to validate some input.
/// </summary>
/// <typeparam name="T">The type of the value to validate.</typeparam>
public interface IValidationRule<in T>
{
    /// <summary>
    /// Whether this rule is valid (was used to obtain a valid value) or not.
    /// </summary>
    bool IsValid { get; }
    
    /// <summary>
    /// A text that explains why this value is valid.
    /// </summary>
    string ValidText { get; }
    
    /// <summary>
    /// A text that explains why this value isn't valid.
    /// </summary>
    string InvalidText { get; }

    /// <summary>
    /// Validates the given value.
    /// </summary>
    /// <param name="value">The value to validate.</param>
    void Validate(T value);
}
