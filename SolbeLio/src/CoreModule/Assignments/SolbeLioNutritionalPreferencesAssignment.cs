/*
 * Fetches the signed-in member's nutritional preferences and turns them into a read-only list of
 * SolbeLioMemberNutritionalPreferenceModel. Both public methods pass the same request info from
 * INutritionalPreferencesService to the inherited RunWithObservable or RunAsync. Those consult
 * ShouldCallApiAsync before calling the API, and ConvertPayloadToModelAsync maps the payload it
 * returns. The member subject gates requests, so no call is made while nobody is logged in.
 */
using ApiService.Common.Interfaces;
using ApiService.Core.Assignments;
using ApiService.Core.Interfaces;
using ApiService.Core.Models;
using ApiService.DTO.NutritionalPreferences;
using ApiService.Interfaces;
using MITAREL.Agnostics.Abstractions.Interfaces;
using MITAREL.Agnostics.Extensions;
using MITAREL.Common.Abstractions.Interfaces;
using SolbeLio.CoreModule.Models;
using SolbeLio.CoreModule.Subjects;
using SolbeLio.CoreModule.Extensions;
using MITAREL.Agnostics.Abstractions.Extensions;
namespace SolbeLio.CoreModule.Assignments;

public sealed class SolbeLioNutritionalPreferencesAssignment : ArgumentlessTransparentServiceAssignment<SolbeLioNutritionalPreferencesSubject, IReadOnlyCollection<SolbeLioMemberNutritionalPreferenceModel>, IEnumerable<MemberNutritionalPreference>>
{
    private readonly INutritionalPreferencesService _nutritionalPreferencesService;
    /// <summary>
    /// Read on every ShouldCallApiAsync call, so the login check uses the member state at that
    /// moment rather than at construction.
    /// </summary>
    private readonly SolbeLioMemberSubject _solbeLioMemberSubject;

    public SolbeLioNutritionalPreferencesAssignment(
        SolbeLioNutritionalPreferencesSubject subject,
        IRequestHandler requestHandler,
        IServiceAssignmentSemaphoreProvider serviceAssignmentSemaphoreProvider,
        IMitarelLogger logger,
        IMitarelInternetConnectionHelper norratecInternetConnectionHelper,
        INutritionalPreferencesService nutritionalPreferencesService,
        SolbeLioMemberSubject solbeLioMemberSubject)
        : base(subject, Array.Empty<SolbeLioMemberNutritionalPreferenceModel>().ToReadOnlyList(), requestHandler, serviceAssignmentSemaphoreProvider, logger, norratecInternetConnectionHelper)
    {
        _nutritionalPreferencesService = nutritionalPreferencesService;
        _solbeLioMemberSubject = solbeLioMemberSubject;
    }

    public IObservable<IReadOnlyCollection<SolbeLioMemberNutritionalPreferenceModel>> GetPreferences(CancellationToken cancellationToken, bool forceRefresh = false)
    {
        return RunWithObservable(_nutritionalPreferencesService.GetNutritionalPreferencesRequestInfo(), cancellationToken, forceRefresh: forceRefresh);
    }

    /// <summary>
    /// Sends the same request as GetPreferences, but awaited as a single result instead of an
    /// observable.
    /// </summary>
    public async Task<IReadOnlyCollection<SolbeLioMemberNutritionalPreferenceModel>> GetPreferencesAsync(CancellationToken cancellationToken, bool forceRefresh = false)
    {
        return await RunAsync(_nutritionalPreferencesService.GetNutritionalPreferencesRequestInfo(), cancellationToken, forceRefresh: forceRefresh);
    }

    protected override ValueTask<bool> ShouldCallApiAsync(IReadOnlyCollection<SolbeLioMemberNutritionalPreferenceModel> cachedData, object argument, RequestInfoBase<IEnumerable<MemberNutritionalPreference>> requestInfo,
        CancellationToken cancellationToken, bool forceRefresh)
    {
        // With no logged-in member the call is refused here, even when forceRefresh is true.
        // Otherwise the base implementation decides from the cached data and the flags.
        if (!_solbeLioMemberSubject.Value.IsMemberLogged())
            return new ValueTask<bool>(false);

        return base.ShouldCallApiAsync(cachedData, argument, requestInfo, cancellationToken, forceRefresh);
    }

    protected override ValueTask<IReadOnlyCollection<SolbeLioMemberNutritionalPreferenceModel>> ConvertPayloadToModelAsync(IEnumerable<MemberNutritionalPreference> payload, object argument,
        CancellationToken cancellationToken, bool forceRefresh)
    {
        // A null or empty payload yields _defaultValue rather than a new empty list.
        if (payload.IsNullOrEmpty())
            return new ValueTask<IReadOnlyCollection<SolbeLioMemberNutritionalPreferenceModel>>(_defaultValue);

        // Only NutritionalPreferenceId is kept from each preference, so two entries give a
        // two-item list of ids wrapped in models.
        var model = payload.Select(preference => new SolbeLioMemberNutritionalPreferenceModel(preference.NutritionalPreferenceId)).ToReadOnlyList();
        return new ValueTask<IReadOnlyCollection<SolbeLioMemberNutritionalPreferenceModel>>(model);
    }
}
