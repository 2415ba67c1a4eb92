/*
 * Names a dietary tag by id, name and customer-facing icon text.
 */
namespace ApiService.DTO.Dietary
{
    public class DietaryTag
    {
        public long Id { get; set; }
        public string Name { get; set; }
        public string CustomerFriendlyIconText { get; set; }
    }
}
