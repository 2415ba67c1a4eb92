/*
 * Defines a disclaimer for an order type, whether it is required, and an optional display
 * position.
 */
namespace ApiService.DTO.OnlineOrder
{
    public class OrderDisclaimerDefinition
    {
        public int Id { get; set; }
        public string CustomerFriendlyName { get; set; }
        public string CustomerFriendlyDescription { get; set; }
        public bool IsRequired { get; set; }
        public byte? DisplayIndex { get; set; }
    }
}
