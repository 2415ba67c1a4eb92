using SolbeLio.CoreModule.Models.Survey;

namespace SolbeLio.CoreModule.Interfaces.Services;

/// <summary>
/// Survey service for SolbeLio.
/// </summary>
public interface ISolbeLioSurveyService
{
    /// <summary>
    /// Get all available surveys for the customer.
    /// </summary>
    Task<IReadOnlyList<SolbeLioSurvey>> GetCustomerSurveysAsync(CancellationToken cancellationToken);

    /// <summary>
    /// Send survey answers for a specific survey.
    /// </summary>
    /// <param name="survey">Survey with filled answers</param>
    /// <param name="transactionId">Transaction Id if available</param>
    Task SendSurveyAnswersAsync(SolbeLioSurvey survey, long? transactionId = null);
    
    /// <summary>
    /// Sends a survey without answers, unlike SendSurveyAnswersAsync, which expects them filled in.
    /// </summary>
    Task SendEmptySurveyAnswersAsync(SolbeLioSurvey survey, long? transactionId = null);
}
