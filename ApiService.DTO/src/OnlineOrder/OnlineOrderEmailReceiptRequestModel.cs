namespace ApiService.DTO.OnlineOrder
{
    /// <summary>
    /// Model used to Resend Email
    /// </summary>
    public readonly struct OnlineOrderEmailReceiptRequestModel
    {
        /// <summary>
        /// Id of the Order
        /// </summary>
        public long OnlineOrderId { get; }

        /// <summary>
        /// Readonly struct, so the id can only be set here and never changes afterwards.
        /// </summary>
        public OnlineOrderEmailReceiptRequestModel(long onlineOrderId)
        {
            OnlineOrderId = onlineOrderId;
        }
    }
}
