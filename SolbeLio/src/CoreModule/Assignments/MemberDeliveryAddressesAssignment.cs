/*
 * Loads the member's saved delivery addresses through the member service and maps each response
 * item to a NorratecAddressModel. Callers can await the list or observe it. Before any request,
 * ShouldCallApiAsync checks the API info subject for the Delivery feature, and without it no call
 * is made. A null or empty payload returns the default list. The SolbeLioMenuFlow argument type is
 * accepted by both overrides but neither of them reads it.
 */
using ApiService.Common.Interfaces;
using ApiService.Core.Interfaces;
using ApiService.DTO.Member;
using ApiService.Interfaces;
using BusinessLogic.Interfaces.Models;
using SolbeLio.CoreModule.Subjects;
using SolbeLio.OrderingModule.Models.MenuFlow;
using NORRATEC.Interfaces.Enums;
using MITAREL.Agnostics.Abstractions.Interfaces;
using MITAREL.Agnostics.Extensions;
using ApiService.Core.Assignments;
using MITAREL.Common.Abstractions.Interfaces;
using ApiService.Services.Subjects;
using MITAREL.Agnostics.Abstractions.Extensions;

namespace SolbeLio.CoreModule.Assignments;

/// <summary>
/// Caches the member's saved delivery addresses as NorratecAddressModel items. It starts from an empty
/// read-only list, so callers never get null.
/// </summary>
public sealed class MemberDeliveryAddressesAssignment :
    TransparentServiceAssignment<SolbeLioMemberAddressesSubject, IReadOnlyCollection<NorratecAddressModel>, IEnumerable<MemberDeliveryAddressResponseModel>, SolbeLioMenuFlow>
{
    private readonly IMemberService _memberService;
    /// <summary>
    /// Its Value is read with the null-forgiving operator, so API info must be published before an
    /// address request runs.
    /// </summary>
    private readonly ApiInfoSubject _apiInfoSubject;

    public MemberDeliveryAddressesAssignment(
        SolbeLioMemberAddressesSubject subject,
        IRequestHandler requestHandler,
        IServiceAssignmentSemaphoreProvider serviceAssignmentSemaphoreProvider,
        IMitarelLogger logger,
        IMitarelInternetConnectionHelper norratecInternetConnectionHelper,
        IMemberService memberService,
        ApiInfoSubject apiInfoSubject) : base(
        subject,
        Enumerable.Empty<NorratecAddressModel>().ToReadOnlyList(),
        requestHandler,
        serviceAssignmentSemaphoreProvider,
        logger,
        norratecInternetConnectionHelper)
    {
        _memberService = memberService;
        _apiInfoSubject = apiInfoSubject;
    }

    public async Task<IReadOnlyCollection<NorratecAddressModel>> GetMemberDeliveryAddressesAsync(CancellationToken cancellationToken, bool forceRefresh = false)
    {
        return await RunAsync(_memberService.GetDeliveryAddressesRequestInfo(), cancellationToken, forceRefresh);
    }

    public IObservable<IReadOnlyCollection<NorratecAddressModel>> ObserveGetMemberDeliveryAddresses(CancellationToken cancellationToken, bool forceRefresh = false)
    {
        return RunWithObservable(_memberService.GetDeliveryAddressesRequestInfo(), cancellationToken, forceRefresh);
    }

    protected override ValueTask<bool> ShouldCallApiAsync(IReadOnlyCollection<NorratecAddressModel> cachedData, SolbeLioMenuFlow argument, ApiService.Core.Models.RequestInfoBase<IEnumerable<MemberDeliveryAddressResponseModel>> requestInfo, CancellationToken cancellationToken, bool forceRefresh)
    {
        // The feature check runs before the base check, so forceRefresh cannot force a request
        // when Delivery is absent.
        if (!_apiInfoSubject.Value!.HasFeature(Feature.Delivery))
        {
            return ValueTask.FromResult(false);
        }

        return base.ShouldCallApiAsync(cachedData, argument, requestInfo, cancellationToken, forceRefresh);
    }

    protected override ValueTask<IReadOnlyCollection<NorratecAddressModel>> ConvertPayloadToModelAsync(
        IEnumerable<MemberDeliveryAddressResponseModel> payload, SolbeLioMenuFlow argument, CancellationToken cancellationToken, bool forceRefresh)
    {
        // IsNullOrEmpty covers both a null sequence and one with zero items, and both return the
        // same default instance.
        if (payload.IsNullOrEmpty())
        {
            return ValueTask.FromResult(_defaultValue);
        }

        // Each response item becomes one address in the same order, so three items give a
        // three-element list. The cast matches the ValueTask's declared interface type.
        return ValueTask.FromResult((IReadOnlyCollection<NorratecAddressModel>)payload.Select(memberDeliveryAddressResponseModel =>
            new NorratecAddressModel(memberDeliveryAddressResponseModel)).ToReadOnlyList());
    }
}
