namespace SolbeLio.CommonModule;

/// <summary>
/// Localization keys of the common module's enums; each key is the stem of its text in
/// <see cref="SolbeLio.CoreModule.Resources.TextResources"/>.
/// </summary>
public static class SolbeLioStrings
{
    public static class OrderStatus
    {
        public const string ReceivedKey = "OrderStatusReceived";
        public const string SentToKitchenKey = "OrderStatusSentToKitchen";
        public const string InProgressKey = "OrderStatusInProgress";
        public const string WrappingUpKey = "OrderStatusWrappingUp";
        public const string ReadyKey = "OrderStatusReady";
    }
}
