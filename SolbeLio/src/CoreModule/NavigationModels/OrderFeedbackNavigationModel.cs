/*
 * Pairs a SolbeLioSurvey with an optional transaction id, a nullable long that defaults to null
 * when omitted.
 */
using SolbeLio.CoreModule.Models.Survey;

namespace SolbeLio.CoreModule.NavigationModels;

public struct OrderFeedbackNavigationModel
{
    public SolbeLioSurvey Survey { get; }
    public long? TransactionId { get; }
    
    public OrderFeedbackNavigationModel(SolbeLioSurvey survey, long? transactionId = null)
    {
        Survey = survey;
        TransactionId = transactionId;
    }
}
