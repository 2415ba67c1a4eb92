/*
 * Serves the loyalty app's contact-form reasons as a read-only list of
 * SolbeLioContactFormReasonModel, either as an observable or as one awaited result. Both public
 * entry points hand the same loyalty service request info, the cancellation token and the refresh
 * flag to the base class runners. The base then calls ConvertPayloadToModelAsync to turn the raw
 * payload into app models.
 */
using ApiService.Common.Interfaces;
using ApiService.Core.Assignments;
using ApiService.Core.Interfaces;
using ApiService.DTO.LoyaltyApp;
using ApiService.Interfaces;
using SolbeLio.CoreModule.Models;
using SolbeLio.CoreModule.Subjects;
using MITAREL.Agnostics.Abstractions.Extensions;
using MITAREL.Agnostics.Abstractions.Interfaces;
using MITAREL.Agnostics.Extensions;
using MITAREL.Common.Abstractions.Interfaces;

namespace SolbeLio.CoreModule.Assignments;

public sealed class ContactReasonsAssignment : ArgumentlessTransparentServiceAssignment<ContactReasonsSubject, IReadOnlyList<SolbeLioContactFormReasonModel>, IEnumerable<LoyaltyAppContactFormReasonModel>>
{
    private readonly ILoyaltyAppService _loyaltyAppService;

    public ContactReasonsAssignment(
        ContactReasonsSubject subject,
        IRequestHandler requestHandler,
        IServiceAssignmentSemaphoreProvider serviceAssignmentSemaphoreProvider,
        IMitarelLogger logger,
        IMitarelInternetConnectionHelper norratecInternetConnectionHelper,
        ILoyaltyAppService loyaltyAppService) : base(
            subject,
            Enumerable.Empty<SolbeLioContactFormReasonModel>().ToReadOnlyList(),
            requestHandler,
            serviceAssignmentSemaphoreProvider,
            logger,
            norratecInternetConnectionHelper)
    {
        _loyaltyAppService = loyaltyAppService;
    }

    public IObservable<IReadOnlyList<SolbeLioContactFormReasonModel>> ObserveContactReasons(CancellationToken cancellationToken, bool forceRefresh = false) =>
        RunWithObservable(_loyaltyAppService.GetLoyaltyAppReasonsRequestInfo(), cancellationToken, forceRefresh);

    public async Task<IReadOnlyList<SolbeLioContactFormReasonModel>> GetContactReasonsAsync(CancellationToken cancellationToken, bool forceRefresh = false) =>
        await RunAsync(_loyaltyAppService.GetLoyaltyAppReasonsRequestInfo(), cancellationToken, forceRefresh);

    protected override ValueTask<IReadOnlyList<SolbeLioContactFormReasonModel>> ConvertPayloadToModelAsync(IEnumerable<LoyaltyAppContactFormReasonModel> payload, object argument, CancellationToken cancellationToken, bool forceRefresh)
    {
        // Null and empty payloads both take this branch and return the default value, so Select
        // below never runs on null or on zero reasons.
        if (payload.IsNullOrEmpty())
        {
            return ValueTask.FromResult(_defaultValue);
        }

        // Wraps each payload item in its own model and keeps the order the service returned them
        // in.
        return ValueTask.FromResult(payload.Select(item => new SolbeLioContactFormReasonModel(item)).ToReadOnlyList());
    }
}
