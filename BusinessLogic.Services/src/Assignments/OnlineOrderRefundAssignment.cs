/*
 * Requests a refund of selected items of an online order and turns the server's answer into an
 * OnlineOrderRefundResult. Both public entry points build the same RefundOnlineOrderItemsCommand,
 * get the request description for it from IOnlineOrderService, and hand both to the base
 * assignment. ConvertPayloadToModelAsync receives the returned order together with that same
 * command. It decides success locally by comparing the items the returned order marks as refunded
 * with the ones requested.
 */
using ApiService.Core.Assignments;
using ApiService.DTO.OnlineOrder;
using BusinessLogic.Core.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using ApiService.Common.Interfaces;
using ApiService.Interfaces;
using BusinessLogic.Services.Subjects;
using MITAREL.Agnostics.Abstractions.Interfaces;
using MITAREL.Common.Abstractions.Interfaces;

namespace BusinessLogic.Services.Assignments
{
    public class OnlineOrderRefundAssignment : TransparentServiceAssignment<OnlineOrderRefundSubject, OnlineOrderRefundResult, OnlineOrderBusinessModel, RefundOnlineOrderItemsCommand>
    {
	    private readonly IOnlineOrderService _onlineOrderService;

	    /// <summary>
	    /// Passes null as the base class's second argument, where the rewards assignments pass a
	    /// default value; only the refund service is kept in this class.
	    /// </summary>
	    public OnlineOrderRefundAssignment(
		    OnlineOrderRefundSubject subject, 
		    ApiService.Core.Interfaces.IRequestHandler requestHandler, 
		    IServiceAssignmentSemaphoreProvider serviceAssignmentSemaphoreProvider, 
		    IMitarelLogger logger, 
		    IMitarelInternetConnectionHelper mitarelInternetConnectionHelper, 
		    IOnlineOrderService onlineOrderService) 
		    : base(subject, null, requestHandler, serviceAssignmentSemaphoreProvider, logger, mitarelInternetConnectionHelper)
		    => _onlineOrderService = onlineOrderService;

	    public IObservable<OnlineOrderRefundResult> RefundWithObservable(long originalOnlineOrderId, IEnumerable<long> itemsIdsToBeRefunded)
	    {
		    var dto = GetRequestDto(originalOnlineOrderId, itemsIdsToBeRefunded);
		    return RunWithObservable(_onlineOrderService.GetRefundOnlineOrderItemsRequestInfo(dto), dto);
	    }

	    public async Task<OnlineOrderRefundResult> RefundAsync(long originalOnlineOrderId, IEnumerable<long> itemsIdsToBeRefunded)
	    {
		    var dto = GetRequestDto(originalOnlineOrderId, itemsIdsToBeRefunded);
		    var payload = _onlineOrderService.GetRefundOnlineOrderItemsRequestInfo(dto);
		    return await base.RunAsync(payload, dto);
	    }

        protected override ValueTask<OnlineOrderRefundResult> ConvertPayloadToModelAsync(OnlineOrderBusinessModel payload, RefundOnlineOrderItemsCommand requestedRefund, System.Threading.CancellationToken cancellationToken, bool forceRefresh)
        {
	        // Collects every non-null RefundedOrderItemId from the returned order's items into a
	        // set for constant-time lookups.
	        var markedAsRefundedItemIdsSet = new HashSet<long>(payload.Items.Where(item => item.RefundedOrderItemId != null).Select(item => item.RefundedOrderItemId.Value));

	        // Keeps the requested ids that appear in that set, in request order and with any
	        // duplicates.
	        var markedAsRefundedItemIds = requestedRefund.ItemsIdsToBeRefunded.Where(id => markedAsRefundedItemIdsSet.Contains(id)).ToList();

	        // Every requested id must be found. For example, requested [5, 7] against refunded ids
	        // {5} gives [5], and a count of 1 against 2 makes this false. ItemsIdsToBeRefunded is
	        // enumerated a second time here, so a lazy sequence runs twice.
	        var wasRefundSuccessful = markedAsRefundedItemIds.Count == requestedRefund.ItemsIdsToBeRefunded.Count();

	        // Success also needs the returned order's RefundedOrderId to equal the original order
	        // id. The matched item list is passed on even when the result is not successful.
	        var result = new OnlineOrderRefundResult(
		        wasRefundSuccessful && requestedRefund.OriginalOnlineOrderId == payload.RefundedOrderId,
		        requestedRefund.OriginalOnlineOrderId,
		        markedAsRefundedItemIds);

			return new ValueTask<OnlineOrderRefundResult>(result);
        }

        private static RefundOnlineOrderItemsCommand GetRequestDto(
			long originalOnlineOrderId,
			IEnumerable<long> itemsIdsToBeRefunded) 
			=> new RefundOnlineOrderItemsCommand
			{
				OriginalOnlineOrderId = originalOnlineOrderId,
				ItemsIdsToBeRefunded = itemsIdsToBeRefunded
			};
	}
}
