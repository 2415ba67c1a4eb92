namespace ApiService.DTO.OnlineOrder
{
    /// <summary>
    /// Command resource used to handle email address details pertaining to an order.
    /// </summary>
    public struct OnlineOrderReceiptNotificationDetailsCommand
    {
        /// <summary>
        /// Email address to which the online order confirmation should be sent to.
        /// </summary>
        public string NotificationEmailAddress { get; set; }

        /// <summary>
        /// Identity of the Order to which the email address should be updated. Email address could be removed by sending null value.
        /// </summary>
        public long OrderId { get; set; }
    }
}
