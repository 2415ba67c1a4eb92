/*
 * Loads the available online order types from IOnlineOrderService and holds them as a read-only
 * collection of OrderTypeDetailsModel. GetOrderTypesAsync passes the service's request info to the
 * inherited RunAsync, and ConvertPayloadToModelAsync maps the payload. There is no
 * ShouldCallApiAsync override, so no login or feature check is added to the base rules.
 */
using ApiService.Common.Interfaces;
using ApiService.Core.Assignments;
using ApiService.Core.Interfaces;
using ApiService.DTO.OnlineOrder;
using ApiService.Interfaces;
using MITAREL.Agnostics.Abstractions.Interfaces;
using MITAREL.Agnostics.Extensions;
using MITAREL.Common.Abstractions.Interfaces;
using SolbeLio.CoreModule.Models.DeliveryProviders;
using SolbeLio.CoreModule.Subjects;
namespace SolbeLio.CoreModule.Assignments;

public class SolbeLioOrderTypesAssignment : ArgumentlessTransparentServiceAssignment<SolbeLioOrderTypesSubject, IReadOnlyCollection<OrderTypeDetailsModel>, IEnumerable<OrderType>>
{
    private readonly IOnlineOrderService _onlineOrderService;

    public SolbeLioOrderTypesAssignment(
        SolbeLioOrderTypesSubject subject,
        IRequestHandler requestHandler,
        IServiceAssignmentSemaphoreProvider serviceAssignmentSemaphoreProvider,
        IMitarelLogger logger,
        IMitarelInternetConnectionHelper norratecInternetConnectionHelper,
        IOnlineOrderService onlineOrderService)
        : base(subject, Array.Empty<OrderTypeDetailsModel>().ToReadOnlyList(), requestHandler, serviceAssignmentSemaphoreProvider, logger, norratecInternetConnectionHelper)
    {
        _onlineOrderService = onlineOrderService;
    }

    public async Task<IReadOnlyCollection<OrderTypeDetailsModel>> GetOrderTypesAsync(CancellationToken cancellationToken, bool forceRefresh = false)
    {
        // Only an awaited form is exposed; forceRefresh is passed through to the base unchanged.
        return await RunAsync(_onlineOrderService.GetOrderTypesRequestInfo(), cancellationToken, forceRefresh: forceRefresh);
    }

    protected override ValueTask<IReadOnlyCollection<OrderTypeDetailsModel>> ConvertPayloadToModelAsync(IEnumerable<OrderType> payload, object argument,
        CancellationToken cancellationToken, bool forceRefresh)
    {
        // Each OrderType is wrapped in its own OrderTypeDetailsModel. _defaultValue, the empty
        // list, is given to the extension as its fallback.
        var model = payload.ToReadOnlyCollectionOrDefault(orderType => new OrderTypeDetailsModel(orderType), _defaultValue);

        return new ValueTask<IReadOnlyCollection<OrderTypeDetailsModel>>(model);
    }
}
