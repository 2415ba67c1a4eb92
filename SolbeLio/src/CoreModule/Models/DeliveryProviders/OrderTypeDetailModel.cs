/*
 * Immutable description of one extra detail an order type asks for, such as its name, data type
 * and whether it is required. It is populated from either the API definition or the cached model,
 * and both copy the same seven values.
 */
using ApiService.DTO.OnlineOrder;
using SolbeLio.CoreModule.Cache.DeliveryProviders;

namespace SolbeLio.CoreModule.Models.DeliveryProviders
{
    public class OrderTypeDetailModel
    {
        public int Id { get; }
        /// <summary>
        /// Links the detail to its order type; the value is copied as is, without any check.
        /// </summary>
        public int OrderTypeId { get;}
        public string CustomerFriendlyName { get; }
        public string CustomerFriendlyDescription { get; }
        /// <summary>
        /// Keeps the source enum value with no mapping or validation.
        /// </summary>
        public OrderTypeDetailDataType DataType { get; }
        public bool IsRequired { get; }
        public byte? DisplayIndex { get; }

        public OrderTypeDetailModel(OrderTypeDetailDefinition orderTypeDetailDefinition)
        {
            Id = orderTypeDetailDefinition.Id;
            OrderTypeId = orderTypeDetailDefinition.OrderTypeId;
            CustomerFriendlyDescription = orderTypeDetailDefinition.CustomerFriendlyDescription;
            CustomerFriendlyName = orderTypeDetailDefinition.CustomerFriendlyName;
            DataType = orderTypeDetailDefinition.DataType;
            IsRequired = orderTypeDetailDefinition.IsRequired;
            DisplayIndex = orderTypeDetailDefinition.DisplayIndex;
        }

        /// <summary>
        /// Restores a detail from cache; it must stay aligned with the definition constructor so
        /// both paths yield the same model.
        /// </summary>
        public OrderTypeDetailModel(CacheableOrderTypeDetailModel cacheableOrderTypeDetailModel)
        {
            Id = cacheableOrderTypeDetailModel.Id;
            OrderTypeId = cacheableOrderTypeDetailModel.OrderTypeId;
            CustomerFriendlyDescription = cacheableOrderTypeDetailModel.CustomerFriendlyDescription;
            CustomerFriendlyName = cacheableOrderTypeDetailModel.CustomerFriendlyName;
            DataType = cacheableOrderTypeDetailModel.DataType;
            IsRequired = cacheableOrderTypeDetailModel.IsRequired;
            DisplayIndex = cacheableOrderTypeDetailModel.DisplayIndex;
        }
    }
}
