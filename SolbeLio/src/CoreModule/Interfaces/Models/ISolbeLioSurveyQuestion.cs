namespace SolbeLio.CoreModule.Interfaces.Models;

/// <summary>
/// Each question exposes its text plus two flags, IsRequired and IsCompleted.
/// </summary>
public interface ISolbeLioSurveyQuestion
{
    /// <summary>
    /// Indicates if the survey was filled
    /// </summary>
    bool IsCompleted { get; }

    /// <summary>
    /// Question to display
    /// </summary>
    string Question { get; }

    /// <summary>
    /// Indicates if the question is required
    /// </summary>
    bool IsRequired { get; }
}
