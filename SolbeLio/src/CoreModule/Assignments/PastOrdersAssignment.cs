/*
 * Pages through finalized online orders five at a time. The current page is kept in _pageNo, which
 * the refresh path, the load-more path and OnData all share. A refresh resets to page 1 and forces
 * a request, and load-more increments the page before building its request. OnData clears the
 * subject on page one and rolls the counter back when a later page comes back empty. The API is
 * called on every run unless the token is cancelled.
 */
using ApiService.Common.Interfaces;
using ApiService.Core.DTO;
using ApiService.Core.Interfaces;
using ApiService.DTO.OnlineOrder;
using ApiService.Interfaces;
using SolbeLio.CoreModule.Cache;
using SolbeLio.CoreModule.Models;
using SolbeLio.CoreModule.Subjects;
using MITAREL.Agnostics.Abstractions.Interfaces;
using MITAREL.Agnostics.Extensions;
using MITAREL.Agnostics.Abstractions.Extensions;
using ApiService.Core.Assignments;
using MITAREL.Common.Abstractions.Interfaces;

namespace SolbeLio.CoreModule.Assignments;

public class PastOrdersAssignment : ArgumentlessTransparentServiceAssignment<PastOrdersSubject,
    IReadOnlyCollection<PastOrderModel>, PaginatedList<OnlineOrderDetailedBusinessModel>>
{
    /// <summary>
    /// Number of orders requested per page.
    /// </summary>
    private const int PageSize = 5;
    /// <summary>
    /// The only status value sent in the status filter of every request.
    /// </summary>
    private const int FinalizedStatusNo = 5;

    private readonly IOnlineOrderService _onlineOrderService;

    /// <summary>
    /// Page number of the most recent request. It starts at 1 and is changed here without locking.
    /// </summary>
    private int _pageNo = 1;

    public PastOrdersAssignment(
        PastOrdersSubject subject,
        IRequestHandler requestHandler,
        IServiceAssignmentSemaphoreProvider serviceAssignmentSemaphoreProvider,
        IMitarelLogger logger,
        IMitarelInternetConnectionHelper norratecInternetConnectionHelper,
        IOnlineOrderService onlineOrderService) :
        base(
        subject,
        Enumerable.Empty<PastOrderModel>().ToReadOnlyList(),
        requestHandler,
        serviceAssignmentSemaphoreProvider,
        logger,
        norratecInternetConnectionHelper)
    {
        _onlineOrderService = onlineOrderService;
    }

    public async Task<IReadOnlyCollection<PastOrderModel>> RefreshPastOrdersAsync(CancellationToken cancellationToken)
    {
        // Resetting before the args are built makes the request carry page 1, and OnData then sees
        // page 1 and clears the subject.
        _pageNo = 1;

        return await RunAsync(
            _onlineOrderService.GetOnlineOrdersRequestInfo(
                new OnlineOrderRequestArgs { Status = new[] { FinalizedStatusNo }, PageNo = _pageNo, PageSize = PageSize }),
            cancellationToken,
            forceRefresh: true);
    }

    public async Task<IReadOnlyCollection<PastOrderModel>> GetMorePastOrdersAsync(CancellationToken cancellationToken)
    {
        return await RunAsync(
           _onlineOrderService.GetOnlineOrdersRequestInfo(new OnlineOrderRequestArgs
           { Status = new[] { FinalizedStatusNo }, PageNo = ++_pageNo, PageSize = PageSize }),
           cancellationToken);
    }

    protected override ValueTask<bool> ShouldCallApiAsync(IReadOnlyCollection<PastOrderModel> cachedData, object argument, ApiService.Core.Models.RequestInfoBase<PaginatedList<OnlineOrderDetailedBusinessModel>> requestInfo, CancellationToken cancellationToken, bool forceRefresh)
    {
        // Ignores the cached data and forceRefresh, so a load-more call without forceRefresh still
        // reaches the API. Only cancellation stops the request.
        return ValueTask.FromResult(!cancellationToken.IsCancellationRequested);
    }

    protected override ValueTask<IReadOnlyCollection<PastOrderModel>> ConvertPayloadToModelAsync(PaginatedList<OnlineOrderDetailedBusinessModel> payload, object argument, CancellationToken cancellationToken, bool forceRefresh)
    {
        // A null payload or empty Items gives the empty default list, which OnData then treats as
        // "no data".
        if (payload is null || payload.Items.IsNullOrEmpty())
        {
            return ValueTask.FromResult(_defaultValue);
        }

        return ValueTask.FromResult((IReadOnlyCollection<PastOrderModel>)payload.Items.Select(onlineOrder => new PastOrderModel(onlineOrder)).ToReadOnlyList());
    }

    protected override void OnData(IReadOnlyCollection<PastOrderModel> data)
    {
        // On page one the subject is cleared before base.OnData receives the first page. An empty
        // first page returns right after clearing and leaves the subject empty.
        if (_pageNo <= 1)
        {
            Subject.ClearCache();

            if (data.IsNullOrEmpty())
            {
                return;
            }
        }
        else
        {
            if (data.IsNullOrEmpty())
            {
                // Rolls back the increment made in GetMorePastOrdersAsync. For example, if page 3
                // comes back empty, _pageNo returns to 2, so the next load-more asks for page 3
                // again.
                _pageNo--;

                return;
            }
        }

        base.OnData(data);
    }
}
