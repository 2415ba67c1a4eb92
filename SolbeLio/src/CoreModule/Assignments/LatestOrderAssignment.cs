/*
 * Fetches a member's online orders filtered to one status with one item per page, and publishes
 * the first one as a PastOrderModel on LatestOrderSubject. No request is made while no member is
 * logged in. A null or empty page becomes the default value. OnData drops an update that carries
 * the same order Id as the value already held, so subscribers are not notified again for an
 * unchanged order.
 */
using ApiService.Common.Interfaces;
using ApiService.Core.Assignments;
using ApiService.Core.DTO;
using ApiService.Core.Interfaces;
using ApiService.Core.Models;
using ApiService.DTO.OnlineOrder;
using ApiService.Interfaces;
using SolbeLio.CoreModule.Extensions;
using SolbeLio.CoreModule.Models;
using SolbeLio.CoreModule.Subjects;
using MITAREL.Agnostics.Abstractions.Extensions;
using MITAREL.Agnostics.Abstractions.Interfaces;
using MITAREL.Common.Abstractions.Interfaces;

namespace SolbeLio.CoreModule.Assignments;

public class LatestOrderAssignment : ArgumentlessTransparentServiceAssignment<LatestOrderSubject, PastOrderModel, PaginatedList<OnlineOrderDetailedBusinessModel>>
{
    /// <summary>
    /// The status value used as the only filter in GetOnlineOrdersRequestInfo.
    /// </summary>
    private const int FinalizedStatusNo = 5;

    private readonly IOnlineOrderService _onlineOrderService;
    private readonly SolbeLioMemberSubject _solbeLioMemberSubject;

    public LatestOrderAssignment(
        LatestOrderSubject subject,
        IRequestHandler requestHandler,
        IServiceAssignmentSemaphoreProvider serviceAssignmentSemaphoreProvider,
        IMitarelLogger logger,
        IMitarelInternetConnectionHelper norratecInternetConnectionHelper,
        IOnlineOrderService onlineOrderService,
        SolbeLioMemberSubject solbeLioMemberSubject)
        : base(subject, null, requestHandler, serviceAssignmentSemaphoreProvider, logger, norratecInternetConnectionHelper)
    {
        _onlineOrderService = onlineOrderService;
        _solbeLioMemberSubject = solbeLioMemberSubject;
    }

    public IObservable<PastOrderModel> GetLatestOrder(CancellationToken cancellationToken, bool forceRefresh = false) =>
        RunWithObservable(GetOnlineOrdersRequestInfo(), cancellationToken, forceRefresh);

    public async Task<PastOrderModel> GetLatestOrderAsync(CancellationToken cancellationToken, bool forceRefresh = false) =>
        await RunAsync(GetOnlineOrdersRequestInfo(), cancellationToken, forceRefresh);

    protected override ValueTask<bool> ShouldCallApiAsync(PastOrderModel cachedData, object argument, RequestInfoBase<PaginatedList<OnlineOrderDetailedBusinessModel>> requestInfo, CancellationToken cancellationToken, bool forceRefresh)
    {
        // Only a logged-in member reaches the base check. Otherwise the method returns false, so
        // no API call is made.
        if (_solbeLioMemberSubject.Value.IsMemberLogged())
        {
            return base.ShouldCallApiAsync(cachedData, argument, requestInfo, cancellationToken, forceRefresh);
        }

        return ValueTask.FromResult(false);
    }

    protected override ValueTask<PastOrderModel> ConvertPayloadToModelAsync(PaginatedList<OnlineOrderDetailedBusinessModel> payload, object argument, CancellationToken cancellationToken, bool forceRefresh)
    {
        // A null payload makes the expression null, and an empty Items list makes it true; both
        // return the default. Only a non-empty Items list, which gives false, goes on.
        if (payload?.Items.IsNullOrEmpty() is null or true)
        {
            return ValueTask.FromResult(_defaultValue);
        }

        // The request asks for page 1 with page size 1, so First takes the single returned order.
        return ValueTask.FromResult(new PastOrderModel(payload.Items.First()));
    }

    protected override void OnData(PastOrderModel data)
    {
        // && binds tighter than ||, so this skips when both values are null or when both Ids
        // match, e.g. a held order 42 and a new order 42. A null on only one side compares an Id
        // with null, which differs, so that change still passes to base.OnData.
        if (Subject.Value is null && data is null || Subject.Value?.OnlineOrder.Id == data?.OnlineOrder.Id)
        {
            return;
        }

        base.OnData(data);
    }

    private GetRequestInfo<PaginatedList<OnlineOrderDetailedBusinessModel>> GetOnlineOrdersRequestInfo() =>
        _onlineOrderService.GetOnlineOrdersRequestInfo(new OnlineOrderRequestArgs { Status = [FinalizedStatusNo], PageNo = 1, PageSize = 1 });
}
