/*
 * Immutable model of an order disclaimer, built either from the API definition or from its cached
 * counterpart. Both constructors copy the same five values, so equal source data gives equal
 * models.
 */
using ApiService.DTO.OnlineOrder;
using SolbeLio.CoreModule.Cache.DeliveryProviders;

namespace SolbeLio.CoreModule.Models.DeliveryProviders
{
    public class OrderDisclaimerModel
    {
        public int Id { get; }
        public string CustomerFriendlyName { get; }
        public string CustomerFriendlyDescription { get; }
        public bool IsRequired { get; }
        /// <summary>
        /// Nullable and passed through unchanged, so a missing display index stays null rather than
        /// becoming zero.
        /// </summary>
        public int? DisplayIndex { get; }

        public OrderDisclaimerModel(OrderDisclaimerDefinition orderDisclaimerDefinition)
        {
            Id = orderDisclaimerDefinition.Id;
            CustomerFriendlyDescription = orderDisclaimerDefinition.CustomerFriendlyDescription;
            CustomerFriendlyName = orderDisclaimerDefinition.CustomerFriendlyName;
            IsRequired = orderDisclaimerDefinition.IsRequired;
            DisplayIndex = orderDisclaimerDefinition.DisplayIndex;
        }

        /// <summary>
        /// Restores a disclaimer from cache; any field added to the definition constructor must be
        /// copied here too, or cached models lose it.
        /// </summary>
        public OrderDisclaimerModel(CacheableOrderDisclaimerModel cacheableOrderDisclaimer)
        {
            Id = cacheableOrderDisclaimer.Id;
            CustomerFriendlyDescription = cacheableOrderDisclaimer.CustomerFriendlyDescription;
            CustomerFriendlyName = cacheableOrderDisclaimer.CustomerFriendlyName;
            IsRequired = cacheableOrderDisclaimer.IsRequired;
            DisplayIndex = cacheableOrderDisclaimer.DisplayIndex;
        }
    }
}
