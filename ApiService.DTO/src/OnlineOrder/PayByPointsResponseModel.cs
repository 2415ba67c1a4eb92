/*
 * Carries a transaction identifier as the response to a pay-by-points request.
 */
using System;

namespace ApiService.DTO.OnlineOrder
{

    public class PayByPointsResponseModel
    {
        public Guid TransactionId { get; set; }
    }
}
