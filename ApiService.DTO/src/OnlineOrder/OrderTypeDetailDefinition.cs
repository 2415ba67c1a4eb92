/*
 * Defines one extra field that an order type asks for, with its data type, whether it is required,
 * and an optional display position.
 */
namespace ApiService.DTO.OnlineOrder
{
    public class OrderTypeDetailDefinition
    {
        public int Id { get; set; }
        public int OrderTypeId { get; set; }
        public string CustomerFriendlyName { get; set; }
        public string CustomerFriendlyDescription { get; set; }
        public OrderTypeDetailDataType DataType { get; set; }
        public bool IsRequired { get; set; }
        public byte? DisplayIndex { get; set; }
    }
}
